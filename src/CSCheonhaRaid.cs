/*
 * Holds one shared client-side copy of the CheonhaRaid hall-of-fame board: the player's best, rank
 * and round, the ranked entries with an AID index, and the reward tiers. RequestInfo saves whether
 * a window should open, then sends the request. OnArrivedInfo later rebuilds the board from the
 * reply and passes that saved choice to the GUI manager. RequestAttack only sends a command
 * carrying the player's AID. GetList and GetEntry hand out the same Entry objects, in server order
 * and by AID.
 */
using System.Collections.Generic;
using SGNetwork;
using SGShared;

/// <summary>
/// 천하제 명예의 전당
/// </summary>
public class CSCheonhaRaid
{
	#region 변수

	private static CSCheonhaRaid instance;        //!< 인스턴스

	public const long TPOS_ID = 39001L;

	/// <summary>
	/// Set by RequestInfo and read once by OnArrivedInfo, which resets it so that a later
	/// unrequested reply opens no window.
	/// </summary>
	private bool _openOnArrive;                   // 도착하면 창을 띄울지
	#endregion

	#region 생성자

    //! 생성자
    public CSCheonhaRaid() {}

	#endregion

	#region instance

    //! get instance
    public static CSCheonhaRaid Instance
    {
        get
        {
            if (instance == null)
                instance = new CSCheonhaRaid();
            return instance;
        }
    }

	#endregion

	#region 값

    //! 전당 한 줄
    public class Entry
    {
        public long Rank;
        public long AID;
        public long Level;
        public long Best;
        public long LeaderCmd;   // 파티장
        public string Name;
        public string GuildName;
    }
	#endregion

	#region 변수
    //! 보상 계단 하나 - 순위 구간 [RankFrom, RankTo]에 Count개
    public class RewardTier
    {
        public long RankFrom;
        public long RankTo;
        public long Count;
    }

    private List<Entry> _list = new List<Entry>();   // 명예의 전당 목록 (서버가 정한다)
    /// <summary>
    /// Indexes the same Entry objects as _list; if one packet repeats an AID, _list keeps both rows
    /// but this index keeps only the last.
    /// </summary>
    private Dictionary<long, Entry> _byAID = new Dictionary<long, Entry>();
    /// <summary>
    /// Replaced only when a reply carries the tier section, so a reply without it leaves the
    /// previous tiers in place.
    /// </summary>
    private List<RewardTier> _rewardTiers = new List<RewardTier>();   // 보상 계단. 서버가 보낸 대로

    public long MyBest { get; private set; }   // 내 역대 최고 기록
    public long MyRank { get; private set; }   // 내 현재 순위. 없으면 0
    public long Round { get; private set; }    // 이번 회차

    public List<Entry> GetList()
    {
        return _list;
    }

    /// <summary>
    /// 보상 계단들 - 서버에서 받은 대로
    /// </summary>
    public List<RewardTier> GetRewardTiers()
    {
        return _rewardTiers;
    }

    public Entry GetEntry(long AID)
    {
        Entry e;
        if (_byAID.TryGetValue(AID, out e))
            return e;
        return null;
    }
	#endregion

	#region 요청

    /// <summary>
    /// 명예의 전당 정보 요청. openWindow면 도착하면 창을 띄운다
    /// </summary>
    public void RequestInfo(bool openWindow)
    {
        _openOnArrive = openWindow;
        long AID = CSPlayer.Instance.GetAID();
        CSGameConnector.Instance.SendCommandOne(PacketCommandID.C2G_CHEONHARAID_REQUEST, VarOwnerType.CommandOwnerType, AID);
    }

    /// <summary>
    /// 공격 요청
    /// </summary>
    public void RequestAttack()
    {
        long AID = CSPlayer.Instance.GetAID();
        CSGameConnector.Instance.SendCommandOne(PacketCommandID.C2G_CHEONHARAID_ATTACK, VarOwnerType.CommandOwnerType, AID);
    }
	#endregion

	#region 도착

    /// <summary>
    /// 명예의 전당 정보 도착 - 빈 패킷이면 목록이 비어 있다
    /// </summary>
    public void OnArrivedInfo(int length, byte[] buffer)
    {
        // Everything is reset first, so a null or zero-length buffer leaves an empty board with
        // all values at zero.
        _list.Clear();
        _byAID.Clear();
        MyBest = 0;
        MyRank = 0;
        Round = 0;

        if (buffer != null && length > 0)
        {
            CInputBuffer inputBuffer = new CInputBuffer(buffer, 0);
            MyBest = inputBuffer.ReadVarint64();
            MyRank = inputBuffer.ReadVarint64();
            Round = inputBuffer.ReadVarint64();

            long count = inputBuffer.ReadVarint64();
            for (long i = 0; i < count; i++)
            {
                Entry e = new Entry();
                e.Rank = inputBuffer.ReadVarint64();
                e.AID = inputBuffer.ReadVarint64();
                e.Level = inputBuffer.ReadVarint64();
                e.Best = inputBuffer.ReadVarint64();
                e.Name = inputBuffer.ReadUnicodeString();
                e.GuildName = inputBuffer.ReadUnicodeString();
                _list.Add(e);
                _byAID[e.AID] = e;
            }
            //파티장 번호 - 뒤에 붙었다(옛 패킷 호환)
            for (int i = 0; i < _list.Count && inputBuffer.Length() < length; i++)
                _list[i].LeaderCmd = inputBuffer.ReadVarint64();

            //보상 계단 - 파티장 번호 뒤에 붙었다(옛 패킷 호환)
            if (inputBuffer.Length() < length)
            {
                // Length() is the number of bytes already consumed, so each trailing section is
                // read only while unread bytes remain. For example, with three entries and a reply
                // ending right after them, every LeaderCmd stays 0 and the tiers are kept.
                _rewardTiers.Clear();
                long tierCount = inputBuffer.ReadVarint64();
                for (long i = 0; i < tierCount; i++)
                {
                    RewardTier tier = new RewardTier();
                    tier.RankFrom = inputBuffer.ReadVarint64();
                    tier.RankTo = inputBuffer.ReadVarint64();
                    tier.Count = inputBuffer.ReadVarint64();
                    _rewardTiers.Add(tier);
                }
            }
        }

        // Copied before the reset so the GUI gets this request's choice while the flag is already
        // cleared for the next reply.
        bool openWindow = _openOnArrive;
        _openOnArrive = false;
        SMGUIManager.GUIManager.Instance.OnArrivedCheonhaRaidInfo(openWindow);
    }
	#endregion
}
