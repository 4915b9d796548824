/*
 * Sorts rows of a key and four sort values: by the first value, then the second, third and
 * fourth, each ascending or descending as Sort is told.
 */
using System.Collections.Generic;

//! 정렬 한 줄
public struct LongSortingData
{
    public long KeyValue;
    public long[] SortValues;                  //!< 정렬 값 4개
}

/// <summary>
/// 정렬기
/// </summary>
public class StructSort
{
    private List<LongSortingData> m_dataList = new List<LongSortingData>();

    public void AddData(long keyValue, long sortValue1, long sortValue2, long sortValue3, long sortValue4)
    {
        LongSortingData data = new LongSortingData();
        data.KeyValue = keyValue;
        data.SortValues = new long[] { sortValue1, sortValue2, sortValue3, sortValue4 };
        m_dataList.Add(data);
    }

    //! 값마다 true면 오름차순, false면 내림차순
    public void Sort(bool ascending1, bool ascending2, bool ascending3, bool ascending4)
    {
        bool[] ascending = new bool[] { ascending1, ascending2, ascending3, ascending4 };
        m_dataList.Sort(delegate (LongSortingData a, LongSortingData b)
        {
            for (int i = 0; i < ascending.Length; i++)
            {
                int result = a.SortValues[i].CompareTo(b.SortValues[i]);
                if (result != 0)
                    return ascending[i] ? result : -result;
            }
            return 0;
        });
    }

    public int GetSize()
    {
        return m_dataList.Count;
    }

    public void GetData(int index, out LongSortingData data)
    {
        data = m_dataList[index];
    }

    public void Reset()
    {
        m_dataList.Clear();
    }
}
