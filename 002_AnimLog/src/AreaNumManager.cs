/// <summary>
/// エリア情報のデータを保持するスクリプト（ゲーム開始時に指定したエリアを記録）
/// </summary>
using UnityEngine;

/// <summary>
/// Keeps the area chosen at game start so later scenes can read it back; Get returns whatever was
/// last Set.
/// </summary>
public class AreaNumManager : MonoBehaviour {

    /// <summary>
    /// エリア情報
    /// </summary>
    public HomeSelect.HomeSelectArea m_Area;

    /// <summary>
    /// エリア情報セット
    /// </summary>
    /// <param name="area">エリア情報</param>
    public void Set(HomeSelect.HomeSelectArea area)
    {
        m_Area = area;
    }

    /// <summary>
    /// エリア情報取得
    /// </summary>
    /// <returns>エリア情報</returns>
    public HomeSelect.HomeSelectArea Get()
    {
        return m_Area;
    }
}
