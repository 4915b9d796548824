/*
 * The GUI manager's part that the managers call: the hall-of-fame window opened on a requested
 * reply, the room checkbox on the dungeon room window with the check it filters by, and the chat
 * channel put back on world.
 */

namespace SMGUIManager
{
    /// <summary>
    /// GUI 관리자
    /// </summary>
    public class GUIManager
    {
        #region 변수
        private static GUIManager instance;        //!< 인스턴스

        private bool m_isOpenCheonhaRaid = false;  //!< 명예의 전당 창이 열렸는지
        private bool m_5524_TGL_RoomCheckBox = false;   //!< 던전 방 창의 내 방 체크박스
        #endregion

        #region instance
        public static GUIManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new GUIManager();
                return instance;
            }
        }
        #endregion

        #region 천하제
        //! 요청이 창을 원했을 때만 연다
        public void OnArrivedCheonhaRaidInfo(bool openWindow)
        {
            if (openWindow)
                m_isOpenCheonhaRaid = true;
        }

        public bool IsOpenCheonhaRaid()
        {
            return m_isOpenCheonhaRaid;
        }
        #endregion

        #region 던전 방
        public bool Get5524_TGL_RoomCheckBox()
        {
            return m_5524_TGL_RoomCheckBox;
        }

        //! 사용자가 체크박스를 누를 때
        public void Set5524_TGL_RoomCheckBox(bool isOn)
        {
            m_5524_TGL_RoomCheckBox = isOn;
        }

        //! 아는 방이고 내가 방장이거나 인원이면 true
        public bool CheckDunTroop(long channelID)
        {
            CSDungeonChannelMgr.DunChannelInfo info;
            if (!CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(channelID, out info))
                return false;

            long AID = CSPlayer.Instance.GetAID();
            return info.LeaderAID == AID || info.UserList.Contains(AID);
        }
        #endregion

        #region 채팅
        //! 채팅을 월드 채널(0)로
        public void Set_ChatChannel_WORLD()
        {
            CSPlayer.Instance.CurChatChannelID = 0;
        }
        #endregion
    }
}
