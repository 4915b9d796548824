/*
 * The local map view's selection: the ID of the object picked on the map, 0 for none.
 */

/// <summary>
/// 지역 지도 보기
/// </summary>
public class CSLocalMapViewController
{
    #region instance
    private static CSLocalMapViewController instance;   //!< 인스턴스

    public static CSLocalMapViewController Instance
    {
        get
        {
            if (instance == null)
                instance = new CSLocalMapViewController();
            return instance;
        }
    }
    #endregion

    public long SelectObectID { get; set; }    //!< 선택한 오브젝트. 없으면 0
}
