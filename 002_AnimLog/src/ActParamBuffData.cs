using UnityEngine;

/// <summary>
/// Buffs of a character now: equipment attack and defence, rates from status changes and enchant chances.
/// </summary>
[System.Serializable]
public class ActParamBuffData
{
	public	int	at_buki;
	public	int	at_soubi;
	public	int	df_tate;
	public	int	df_soubi;
	public	float	phy_at_buff;
	public	float	phy_df_buff;
	public	float	mgc_at_buff;
	public	float	mgc_df_buff;
	public	float	cr_buff;
	public	float	hl_buff;
	public	float	sp_speed;
	public	float	sp_keigen;
	public	float	all_at_buff;
	public	float	all_df_buff;
	public	float	attri_buff;
	public	int	enc_poison;
	public	int	enc_paralysis;
	public	int	enc_sleep;
	public	int	enc_freeze;
	public	int	enc_stun;
	public	int	enc_burn;
	public	int	armor_buff;
}
