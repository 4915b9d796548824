/*
 * The rank view's shared free-war tab: the participants of the latest shared free war in rank
 * order, at most SHARE_FREEWAR_ROW_COUNT rows, empty when no shared free war is known.
 */
using System.Collections.Generic;

/// <summary>
/// 랭킹 상세보기
/// </summary>
public class RankDetailViewController
{
    #region 변수
    private static RankDetailViewController instance;   //!< 인스턴스

    public const int SHARE_FREEWAR_ROW_COUNT = 10;      //!< 공유 탭 줄 수

    private List<CSFreeWar.FreeWarOneUserInfo> m_shareFreewarRows = new List<CSFreeWar.FreeWarOneUserInfo>();
    #endregion

    #region instance
    public static RankDetailViewController Instance
    {
        get
        {
            if (instance == null)
                instance = new RankDetailViewController();
            return instance;
        }
    }
    #endregion

    #region 공유 자유진영전 탭
    public void UpdateShareFreewarTab()
    {
        m_shareFreewarRows.Clear();

        long number = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber();
        CSFreeWar.FreeWarBasicInfo basicInfo = CSFreeWar.Instance.GetShareFreeWarBasicInfo(number);
        if (basicInfo == null)
            return;

        foreach (long aid in basicInfo.GetFreeWarOneUserAIDList(SHARE_FREEWAR_ROW_COUNT))
            m_shareFreewarRows.Add(basicInfo.GetFreeWarOneUserInfo(aid));
    }

    //! 탭에 보이는 줄
    public List<CSFreeWar.FreeWarOneUserInfo> GetShareFreewarRows()
    {
        return m_shareFreewarRows;
    }
    #endregion
}
