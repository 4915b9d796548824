/*
 * Values shared with the server: the owner type sent with one-value commands, the pair a list
 * packet carries, and the global and per-player number tables that the data packets fill.
 */
using System.Collections.Generic;

namespace SGShared
{
    //! 명령 주체 종류
    public enum VarOwnerType
    {
        CommandOwnerType,
    }

    //! 리스트 패킷의 값 하나
    public class VarDataPair
    {
        public long Value;
    }
}

namespace SGShared.PlayerData
{
    //! 서버 전역 값 (id, 값)
    public class GlobalInfo
    {
        #region instance
        private static GlobalInfo instance;        //!< 인스턴스

        public static GlobalInfo Instance
        {
            get
            {
                if (instance == null)
                    instance = new GlobalInfo();
                return instance;
            }
        }
        #endregion

        private Dictionary<long, long> m_dataDic = new Dictionary<long, long>();

        //! 서버가 보낸 적 없으면 0
        public void GetData(long id, out long value)
        {
            m_dataDic.TryGetValue(id, out value);
        }

        //! 전역 값 패킷이 부른다
        public void SetData(long id, long value)
        {
            m_dataDic[id] = value;
        }
    }

    //! 플레이어 한 명의 값 (id, 값)
    public class PlayerInfo
    {
        private Dictionary<long, long> m_normalDataDic = new Dictionary<long, long>();

        //! 서버가 보낸 적 없으면 0
        public void GetPlayerNormalData(long id, out long value)
        {
            m_normalDataDic.TryGetValue(id, out value);
        }

        //! 플레이어 값 패킷이 부른다
        public void SetPlayerNormalData(long id, long value)
        {
            m_normalDataDic[id] = value;
        }
    }
}
