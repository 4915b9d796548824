/*
 * Keeps one shared table of dungeon rooms keyed by channel ID, plus a paged listing built from
 * that table. Every add or delete goes through InitDunChInven, which rebuilds the whole listing so
 * the pages match the table. GetDunChannelList reads one page of the listing and may filter it
 * through GUI checks. Member lists arrive separately and are written only into rooms already in
 * the table. The current channel ID is also kept here; clearing it resets the chat channel and the
 * map selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SGShared;
using SGNetwork;


/// <summary>
/// 던전 방 정보 관리자
/// </summary>
public class CSDungeonChannelMgr
{

	#region 생성자
    public CSDungeonChannelMgr()
    {
    }
	#endregion

	#region instance
    static CSDungeonChannelMgr instance = null;

    //! Instance
    static public CSDungeonChannelMgr Instance
    {
        get 
        {
            if (instance == null)
                instance = new CSDungeonChannelMgr();
            return instance; 
        }
    }
	#endregion

	#region 변수
    private long _curDunChannelID                     = 0;   //!<  현재 채널 ID  ( 존하고  던전 채널 일수 있음 )

	#endregion


    /// <summary>
    /// Public, so code that changes it directly skips the listing rebuild that AddChannelInfo_Dun
    /// and DeleteChannelInfo_Dun perform.
    /// </summary>
    public Dictionary<long, DunChannelInfo> _dic_ChannelInfoDic_Dun   = new Dictionary<long, DunChannelInfo>();

    #region DunChannel Inven

    /// <summary>
    /// Rows per page of the listing; it also sets how the page count is worked out.
    /// </summary>
    private int m_OpenPageDungenChInven            = 10;   //!< 던전 정보 갯수
    private PageDataInven m_DunChInven             = new PageDataInven();

    //! Page Data 반환
    public PageDataInven GetDunChInven()
    {
        return m_DunChInven;
    }


    //! 던전 채널 Inven - 초기화
    public void InitDunChInven()
    {
        // Channel IDs are passed to StructSort as the key, and the sorted order becomes the row
        // order of the listing, starting at page 1.
        StructSort sortStruct = new StructSort();
        IDictionaryEnumerator IDE = _dic_ChannelInfoDic_Dun.GetEnumerator();
        while (IDE.MoveNext())
        {
            DunChannelInfo DCI = (DunChannelInfo)IDE.Value;
            sortStruct.AddData(DCI.channelID, DCI.channelID, 0, 0, 0); 
        }
        sortStruct.Sort(true, true, true, false);

        m_DunChInven.ClearData();
        m_DunChInven.OnePageItemCount = m_OpenPageDungenChInven;
        m_DunChInven.CurPageNumber = 1;

        int insertPos = 0;
        for (int i = 0; i < sortStruct.GetSize(); i++) 
        {
            LongSortingData sortData;
            sortStruct.GetData(i, out sortData);
            m_DunChInven.AddData(insertPos, 0, sortData.KeyValue.ToString(), sortData.KeyValue, SortingDataType.SDT_Normal, true);
            insertPos++;
        }

        // Ceiling division with at least one page. For example, 25 rows at 10 per page gives 24 /
        // 10 + 1 = 3, and an empty table gives -1 / 10 + 1 = 1 because integer division truncates
        // toward zero.
        m_DunChInven.MaxPageCount = ((m_DunChInven.GetRowSize() - 1) / m_DunChInven.OnePageItemCount + 1);

        sortStruct.Reset();
    }

    //! 던전 채널 list 받아오기
    public List<long> GetDunChannelList(PageDataInven.RequestPageType type)
    {
        List<long> channelList = new List<long>();

        // When the room checkbox is on, only rooms passing CheckDunTroop are returned, so a
        // filtered page can hold fewer than ten IDs.
        List<SortingData> ChannelList = GetDunChInven().GetItemList(type);
        for (int i = 0, max = ChannelList.Count; i < max; i++)
        {
            if (SMGUIManager.GUIManager.Instance.Get5524_TGL_RoomCheckBox() == true)
            {
                if (SMGUIManager.GUIManager.Instance.CheckDunTroop(ChannelList[i].KeyValue))
                {
                    channelList.Add(ChannelList[i].KeyValue);
                }
            }
            else
            {
                channelList.Add(ChannelList[i].KeyValue);
            }
        }

        return channelList;
    }
    #endregion

    #region 던전 채널 정보 관리

    //! DunChannelInfo  삭제( Dungeon 목록만, 인벤 갱신 없음 )
    private void DeleteChannelInfo_DunOnly(DunChannelInfo info)
    {
        _dic_ChannelInfoDic_Dun.Remove(info.channelID);
    }

    //! DunChannelInfo 추가(Dungeon 인벤)
    public void AddChannelInfo_Dun(DunChannelInfo info)
    {
        // Removing first lets a listed room be replaced instead of Add throwing on a duplicate
        // key.
        DeleteChannelInfo_DunOnly(info);
        _dic_ChannelInfoDic_Dun.Add(info.channelID, info);
        InitDunChInven();
    }

    //! DunChannelInfo  삭제(Dungeon 인벤)
    public void DeleteChannelInfo_Dun(DunChannelInfo info)
    {
        _dic_ChannelInfoDic_Dun.Remove(info.channelID);
        InitDunChInven();
    }

    //! 없으면 false 반환 (info는 channelID 0인 새 객체)
    public bool FindChannelInfo_Dun(long channelID, out DunChannelInfo info)
    {
        // On a miss the caller still gets a non-null info whose channelID is 0, so callers must
        // check the return value rather than info.
        if (_dic_ChannelInfoDic_Dun.ContainsKey(channelID))
        {
            info = _dic_ChannelInfoDic_Dun[channelID];
            return true;
        }
        info = new DunChannelInfo();
        info.channelID = 0;
        return false;
    }


    //! 그 룸에 있는 인원 정보 
    public void UpdateDunUserList(List<VarDataPair> DataList, long firstValue)
    {
        DunChannelInfo info;
        // firstValue is the channel ID. A found room has its member list replaced whole, and a
        // list for an unknown room is dropped.
        if ( Instance.FindChannelInfo_Dun(firstValue, out info) )
        {
            info.UserList.Clear();
            for (int i = 0; i < DataList.Count; i++)
            {
                VarDataPair data = DataList[i];
                info.UserList.Add(data.Value);
            }
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("CriticalError  없는 던젼 리스트 정보가 왔음  ");
            }

        }
    }

    #endregion

    #region 던전 채널 정보
    //!  던전 채널 정보 구조체
    public class DunChannelInfo
    {
        public long channelID = 0;          //!< 채널 아이디
        public long dungeonID = 0;          //!< 던전 아이디
        public long LeaderAID = 0;          //!< 방장 AID
        public string channelName;          //!< 방제목
        public long password = 0;           //!< 비밀번호

        public List<long> UserList = new List<long>();    //!<  플레이어 리스트

        public DunChannelInfo()
        {

        }
        
        //! 초기화 
        public void Init()
        {
            UserList.Clear();
        }
    }

    #endregion

    #region CurChannel Mng

    public long CurDunChannelID
    {
        set
        {
            //채널 초기화라면
            if (value <= 0)
            {
                // This compares against the old ID, so it must run before the assignment below. A
                // value of zero or below means leaving, and chat on that channel is moved to world
                // first.
                if (CSPlayer.Instance.CurChatChannelID == _curDunChannelID)
                {
                    //연결해제 하기전에   인덱스 바꾸기
                    SMGUIManager.GUIManager.Instance.Set_ChatChannel_WORLD();
                }

                //나가는 순간 SelectObect 정보 삭제
                CSLocalMapViewController.Instance.SelectObectID = 0;
            }
            _curDunChannelID = value;

            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("내 채널 아이디 초기화 " + _curDunChannelID);
            }
        }
        get 
        {
            return _curDunChannelID;
        }
    }

    #endregion




}
