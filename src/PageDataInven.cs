/*
 * The rows of a paged listing: rows are inserted by position, pages hold OnePageItemCount rows,
 * and GetItemList steps the current page back or on (kept within 1..MaxPageCount) and returns its
 * rows.
 */
using System.Collections.Generic;

public enum SortingDataType
{
    SDT_Normal,
}

//! 목록 한 줄
public class SortingData
{
    public long KeyValue;
}

/// <summary>
/// 페이지 목록
/// </summary>
public class PageDataInven
{
    public enum RequestPageType
    {
        RPT_Current,
        RPT_Prev,
        RPT_Next,
    }

    #region 변수
    public int OnePageItemCount = 10;          //!< 한 페이지 줄 수
    public int CurPageNumber = 1;              //!< 현재 페이지 (1부터)
    public int MaxPageCount = 1;               //!< 마지막 페이지

    private List<SortingData> m_rowList = new List<SortingData>();
    #endregion

    #region 줄
    public void ClearData()
    {
        m_rowList.Clear();
    }

    //! insertPos에 줄을 넣는다. 목록은 keyValue만 쓴다
    public void AddData(int insertPos, long subValue, string keyString, long keyValue, SortingDataType dataType, bool isShow)
    {
        SortingData data = new SortingData();
        data.KeyValue = keyValue;
        m_rowList.Insert(insertPos, data);
    }

    public int GetRowSize()
    {
        return m_rowList.Count;
    }
    #endregion

    #region 페이지
    public List<SortingData> GetItemList(RequestPageType type)
    {
        if (type == RequestPageType.RPT_Prev && CurPageNumber > 1)
            CurPageNumber--;
        else if (type == RequestPageType.RPT_Next && CurPageNumber < MaxPageCount)
            CurPageNumber++;

        int start = (CurPageNumber - 1) * OnePageItemCount;
        return m_rowList.GetRange(start, System.Math.Min(OnePageItemCount, m_rowList.Count - start));
    }
    #endregion
}
