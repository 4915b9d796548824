/*
 * The logged-in player: the AID that login sets, the chat channel in use, and the player data
 * tables by index (0 is the player's own), each made on first ask.
 */
using System.Collections.Generic;
using SGShared.PlayerData;

/// <summary>
/// 플레이어 정보
/// </summary>
public class CSPlayer
{
    #region 변수
    private static CSPlayer instance;          //!< 인스턴스

    private long m_AID = 0;                    //!< 내 AID
    private Dictionary<long, PlayerInfo> m_playerInfoDic = new Dictionary<long, PlayerInfo>();

    public long CurChatChannelID { get; set; }   //!< 채팅 채널. 월드는 0
    #endregion

    #region instance
    public static CSPlayer Instance
    {
        get
        {
            if (instance == null)
                instance = new CSPlayer();
            return instance;
        }
    }
    #endregion

    #region 값
    public long GetAID()
    {
        return m_AID;
    }

    //! 로그인이 부른다
    public void SetAID(long AID)
    {
        m_AID = AID;
    }

    public PlayerInfo GetPlayerInfo(long index)
    {
        PlayerInfo info;
        if (!m_playerInfoDic.TryGetValue(index, out info))
        {
            info = new PlayerInfo();
            m_playerInfoDic.Add(index, info);
        }
        return info;
    }
    #endregion
}
