/*
 * Caches free-war rankings on the client in two separate tables keyed by free-war number. One
 * table is filled from basic-info packets and then from ranking packets. The other is filled from
 * shared cross-server rows that carry their own start time. Each entry holds its participants
 * keyed by AID, and repeated rows update the stored objects in place. Lookups return the newest
 * free war and participant AIDs in rank order. The class also picks a button animation name from
 * two flags, and sends the shared-ranking request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SGNetwork;
using SGShared;

public class CSFreeWar
{
    #region 변수

    private static CSFreeWar instance;        //!< 인스턴스

    #endregion

    #region 생성자

    //! 생성자
    public CSFreeWar()
    {
    }
    #endregion

    #region instance

    //! get instance
    public static CSFreeWar Instance
    {
        get
        {
            if (instance == null)
                instance = new CSFreeWar();
            return instance;
        }
    }
    #endregion

    #region 자유방 정보
    private Dictionary<long, FreeWarBasicInfo> m_freeWarBasicInfoDic = new Dictionary<long, FreeWarBasicInfo>();        //< 자유방 기본 정보 데이터 (번호, information)
    private Dictionary<long, FreeWarBasicInfo> m_shareFreeWarBasicInfoDic = new Dictionary<long, FreeWarBasicInfo>();        //!< 공유 자유방 기본 정보 데이터 (번호, information)


    /// <summary>
    /// Returns one of six names. isidle picks the plain set or the _Hover set, a global value of 1
    /// picks the active states, and a player value of 1 picks Active over Ready. For example,
    /// isidle true, global 1 and player 0 gives Ready, while any global value other than 1 gives
    /// Stand or Hover whatever the player value is.
    /// </summary>
    public string GetAnimationName(bool isidle)
    {
        long globalfreewarvalue_active;
        SGShared.PlayerData.GlobalInfo.Instance.GetData(20016L, out globalfreewarvalue_active);
        long playerfreewarvalue_ready;
        CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData(21039L, out playerfreewarvalue_ready);
        
        if(isidle)
        {
            if(globalfreewarvalue_active == 1)
            {
                if(playerfreewarvalue_ready == 1)
                {
                    return "Active";
                }
                else
                {
                    return "Ready";
                }
            }
            else
            {
                return "Stand";
            }
        }
        else
        {
            if (globalfreewarvalue_active == 1)
            {
                if (playerfreewarvalue_ready == 1)
                {
                    return "Active_Hover";
                }
                else
                {
                    return "Ready_Hover";
                }
            }
            else
            {
                return "Hover";
            }
        }
    }

    public void ParseFreeWarBasicInfo(int length, byte[] buffer)
    {
        int pos = 0;
        // The payload is back-to-back (number, startTime) varint records. Each pass reads one
        // record with a reader starting at pos, then advances pos and shrinks length by the bytes
        // consumed, until nothing is left.
        while (length > 0)
        {
            CInputBuffer inputBuffer = new CInputBuffer(buffer, pos);
            long number = inputBuffer.ReadVarint64();
            long startTime = inputBuffer.ReadVarint64();


            // A known number is updated in place, so participants already attached to it survive a
            // new basic-info packet.
            if (!m_freeWarBasicInfoDic.ContainsKey(number))
            {
                m_freeWarBasicInfoDic.Add(number, new FreeWarBasicInfo(number, startTime));
            }
            else
            {
                m_freeWarBasicInfoDic[number].UpdateValiable(number, startTime);
            }
            pos += inputBuffer.Length();
            length = length - inputBuffer.Length();
        }

        if (CSUtils.IsDebug())
        {
            UnityEngine.Debug.Log("ParseFreeWarBasicInfo buffer length: " + length);
        }
    }

    public void ClearAllFreeWarUserInfo()
    {
        // Participant tables are emptied before the dictionary is dropped, which also empties
        // FreeWarBasicInfo objects still held elsewhere.
        foreach(FreeWarBasicInfo info in m_freeWarBasicInfoDic.Values)
        {
            info.Clear();
        }

        m_freeWarBasicInfoDic.Clear();
    }

    public FreeWarBasicInfo FindFreeWarBasicInfo(long number)
    {
        if(m_freeWarBasicInfoDic.ContainsKey(number))
        {
            return m_freeWarBasicInfoDic[number];
        }

        return null;
    }

    public List<long> GetFreeWarBasicList()
    {
        List<long> freewarBasicList = new List<long>();

        // Newest start time first; only the numbers are returned, to be looked up with
        // FindFreeWarBasicInfo.
        var myInfoDic =
            from pair in m_freeWarBasicInfoDic
            orderby pair.Value.startTime descending
            select pair;


        foreach(KeyValuePair<long, FreeWarBasicInfo> pair in myInfoDic)
        {
            freewarBasicList.Add(pair.Key);
        }

        return freewarBasicList;
    }

    public bool IsAddFreeWarOneUserInfo(long number)
    {
        FreeWarBasicInfo basicInfo = FindFreeWarBasicInfo(number);

        if(basicInfo != null)
        {
            // True once any participant row has been stored, and false again only after Clear.
            return basicInfo.IsfreeWarOneUserInfo;
        }

        return false;
    }

    public FreeWarOneUserInfo GetFreeWarOneUserInfo(long number, long aid)
    {
        FreeWarBasicInfo basicInfo = FindFreeWarBasicInfo(number);

        if (basicInfo != null)
        {
            return basicInfo.GetFreeWarOneUserInfo(aid);
        }

        return null;
    }

    public long GetLatestFreeWarBasicNumber()
    {
        if (m_freeWarBasicInfoDic.Count > 0)
        {
            var myInfoDic =
                from pair in m_freeWarBasicInfoDic
                orderby pair.Value.startTime descending
                select pair;


            // The Count check keeps First() from running on an empty sequence; with no entries the
            // method returns 0.
            return myInfoDic.First().Key;
        }
        return 0;
    }
    public FreeWarBasicInfo GetLatestFreeWarBasic()
    {
        if (m_freeWarBasicInfoDic.Count > 0)
        {
            var myInfoDic =
                from pair in m_freeWarBasicInfoDic
                orderby pair.Value.startTime descending
                select pair;


            return myInfoDic.First().Value;
        }
        return null;
    }

    public void ParseFreeWarUserInfoRankList(int length, byte[] buffer)
    {
        if(CSUtils.IsDebug())
        {
            UnityEngine.Debug.Log("ParseFreeWarUserInfoRankList");
        }
        int pos = 0;
        while (length > 0)
        {
            CInputBuffer inputBuffer = new CInputBuffer(buffer, pos);

            // The record layout is number, aid, gainpoint, wincount, losecount, order, level,
            // guildEID and countryid. Name and serverID are not sent here and stay at their
            // defaults.
            FreeWarOneUserInfo info = new FreeWarOneUserInfo();
            info.number = inputBuffer.ReadVarint64();
            info.aid = inputBuffer.ReadVarint32();
            info.gainpoint = inputBuffer.ReadVarint32();
            info.wincount = inputBuffer.ReadVarint32();
            info.losecount = inputBuffer.ReadVarint32();
            info.order = inputBuffer.ReadVarint32();
            info.level = inputBuffer.ReadVarint32();
            info.guildEID = inputBuffer.ReadVarint64();
            info.countryid = inputBuffer.ReadVarint32();

            // Rows for a number not yet known from ParseFreeWarBasicInfo are dropped, so basic
            // info must arrive first.
            FreeWarBasicInfo basicInfo = FindFreeWarBasicInfo(info.number);
            if (basicInfo != null)
            {
                basicInfo.AddFreeWarOneUserInfo(info);
            }
            pos += inputBuffer.Length();
            length = length - inputBuffer.Length();
        }

    }
    #endregion

    #region 공유 자유방 정보
    public void OnArrivedSharedFreeWarUserInfo(int length, byte[] buffer)
    {
        int pos = 0;
        while (length > 0)
        {
            CInputBuffer inputBuffer = new CInputBuffer(buffer, pos);

            FreeWarOneUserInfo info = new FreeWarOneUserInfo();
            // The shared layout differs: order, aid, serverID, wins, losses, points, number,
            // startTime and name. All numbers are read as 64-bit varints and narrowed to int where
            // the field is an int.
            info.order = (int)inputBuffer.ReadVarint64();
            info.aid = inputBuffer.ReadVarint64();
            info.serverID = inputBuffer.ReadVarint64();
            info.wincount = (int)inputBuffer.ReadVarint64();
            info.losecount = (int)inputBuffer.ReadVarint64();
            info.gainpoint = (int)inputBuffer.ReadVarint64();
            info.number = inputBuffer.ReadVarint64();
            long startTime = inputBuffer.ReadVarint64();
            info.name = inputBuffer.ReadUnicodeString();

            // The shared table creates its own entry from each row's number and start time, so it
            // needs no basic-info packet. Rows sharing a number overwrite the start time with the
            // last one read.
            if (!m_shareFreeWarBasicInfoDic.ContainsKey(info.number))
            {
                m_shareFreeWarBasicInfoDic.Add(info.number, new FreeWarBasicInfo(info.number, startTime));
            }
            else
            {
                m_shareFreeWarBasicInfoDic[info.number].UpdateValiable(info.number, startTime);
            }
            // This always finds the entry added or updated just above.
            FreeWarBasicInfo basicInfo = GetShareFreeWarBasicInfo(info.number);
            if (basicInfo != null)
            {
                basicInfo.AddFreeWarOneUserInfo(info);
            }
            pos += inputBuffer.Length();
            length = length - inputBuffer.Length();
        }
    }

    public void ClearShareFreeWarInfo()
    {
        foreach (FreeWarBasicInfo info in m_shareFreeWarBasicInfoDic.Values)
        {
            info.Clear();
        }

        m_shareFreeWarBasicInfoDic.Clear();
    }

    public FreeWarBasicInfo GetShareFreeWarBasicInfo(long number)
    {
        if (m_shareFreeWarBasicInfoDic.ContainsKey(number))
        {
            return m_shareFreeWarBasicInfoDic[number];
        }

        return null;
    }

    public long GetLatestShareFreeWarBasicNumber()
    {
        if (m_shareFreeWarBasicInfoDic.Count > 0)
        {
            // Newest here means largest number, not latest start time. For example, keys 3, 7 and
            // 5 sort to 7, 5, 3 and 7 is returned; an empty table returns 0.
            List<long> numList = m_shareFreeWarBasicInfoDic.Keys.ToList();
            numList.Sort();
            numList.Reverse();

            return numList[0];
        }
        return 0;
    }

    public FreeWarOneUserInfo GetShareFreeWarOneUserInfo(long a_FreeWarID, long a_UserAID)
    {
        FreeWarOneUserInfo uInfo = null;
        FreeWarBasicInfo basicInfo = GetShareFreeWarBasicInfo(a_FreeWarID);
        if( null != basicInfo )
        {
            uInfo = basicInfo.GetFreeWarOneUserInfo(a_UserAID);
        }
        return uInfo;
    }
    #endregion
    #region 상세보기 공유 자유진영전
    public void Request_ShareFreewarRanking(long freewarID)
    {
        // Only the bytes the varint actually used, outputBuffer.Length(), are sent from the
        // fixed-size buffer.
        byte[] arrange = new byte[VarParser.PACKETSIZE_64];
        COutputBuffer outputBuffer = new COutputBuffer(arrange);

        outputBuffer.WriteVariant64(freewarID);
        CSGameConnector.Instance.SendSerialPacket(PacketCommandID.C2G_SHARE_FREEWARRING, outputBuffer.Length(), arrange);
    }

    public void Receive_ShareFreewarRanking()
    {
        RankDetailViewController.Instance.UpdateShareFreewarTab();
    }
    #endregion

    #region subclass

    //! 자유방 기본 정보 구조체
    public class FreeWarBasicInfo
    {
        public long number = 0;                 //!< 자유방 번호
        public long startTime = 0;              //!< 자유방 시작 시간( 단위: 초, 절대시간 )
        /// <summary>
        /// Set by AddFreeWarOneUserInfo and reset by Clear; UpdateValiable leaves this flag and the
        /// participants untouched.
        /// </summary>
        private bool _isfreeWarOneUserInfo = false;             //!< 가입자 데이터 여부


        Dictionary<long, FreeWarOneUserInfo> m_freeWarOneUserInfoDic = new Dictionary<long, FreeWarOneUserInfo>();        //!< 자유방 가입자 정보 데이터


        //! 생성자
        public FreeWarBasicInfo(long num, long time)
        {
            number = num;
            startTime = time;
        }

        public bool IsfreeWarOneUserInfo
        {
            get { return _isfreeWarOneUserInfo; }
        }

        //! FreeWarBasicInfo 초기화.
        public void UpdateValiable(long num, long time)
        {
            number = num;
            startTime = time;
        }

        //! 클리어
        public void Clear()
        {
            _isfreeWarOneUserInfo = false;
            m_freeWarOneUserInfoDic.Clear();
         }

        //! 자유방 가입자 추가
        public void AddFreeWarOneUserInfo(FreeWarOneUserInfo oneuserinfo)
        {
            // Keyed by aid. A repeated aid copies the new row into the stored object, so
            // references already handed out see the update.
            if (!m_freeWarOneUserInfoDic.ContainsKey(oneuserinfo.aid))
            {
                m_freeWarOneUserInfoDic.Add(oneuserinfo.aid, oneuserinfo);
            }
            else
            {
                m_freeWarOneUserInfoDic[oneuserinfo.aid].UpdateFreeWarOneUserInfo(oneuserinfo);
            }
            _isfreeWarOneUserInfo = true;
        }

        //! 자유방 가입자 찾기
        public FreeWarOneUserInfo GetFreeWarOneUserInfo(long aid)
        {
            if (m_freeWarOneUserInfoDic.ContainsKey(aid))
            {
                return m_freeWarOneUserInfoDic[aid];
            }

            return null;
        }

        //! 자유방 가입자 AID 받기
        public List<long> GetFreeWarOneUserAIDList(int limtCout)
        {
            List<long> aidLlist = new List<long>();
            int count = 0;

            // Ascending order, so rank 1 comes first. For example, with a limit of 3 and orders 2,
            // 1, 5 and 4, the AIDs for orders 1, 2 and 4 are returned; a limit of 0 or less
            // returns an empty list.
            var userinfoDic =
               from pair in m_freeWarOneUserInfoDic
               orderby pair.Value.order ascending
               select pair;
            foreach (KeyValuePair<long, FreeWarOneUserInfo> pair in userinfoDic)
            {
                if (count >= limtCout)
                    break;

                aidLlist.Add(pair.Key);
                count++;
            }

            return aidLlist;
        }
    }




    //! 자유방 가입자 정보 구조체
    public class FreeWarOneUserInfo
    {
        public long number = 0;                 //!< 자유방 번호 
        public long aid = 0;                    //!< 유저 AID
        public long serverID = 0;               //!< 유저 serverID
        public int gainpoint = 0;               //!< 보상 포인트
       public int wincount = 0;                //!< 승
        public int losecount = 0;               //!< 패
        public int order = 0;                   //!< 순위
        public int level = 0;                   //!< 레벨
        public Int64 guildEID = 0;              //!< 유저 길드 eid
        public int countryid = 0;               //!< 유저 속한 국가ID
        public string name;                     //!< 유저 이름  (공유 리스트용)

        //! 생성자
        public FreeWarOneUserInfo()
        {

        }

        //! 가입자 정보 업데이트
        public void UpdateFreeWarOneUserInfo(FreeWarOneUserInfo info)
        {
            // Every field is copied, including name and serverID, so a row from the non-shared
            // ranking packet sets name to null and serverID to 0.
            number = info.number;
            aid = info.aid;
            serverID = info.serverID;
            gainpoint = info.gainpoint;
            wincount = info.wincount;
            losecount = info.losecount;
            order = info.order;
            level = info.level;
            guildEID = info.guildEID;
            countryid = info.countryid;
            name = info.name;
        }
    }
    #endregion
}
