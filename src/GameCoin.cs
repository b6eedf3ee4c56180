using UnityEngine;

/// <summary>
/// Plain data with no validation; any values are accepted.
/// </summary>
public class GameCoin
{
    public string id;//语言ID
    public int coin;//金币数量
    public float needMoney;//花费RMB
}
