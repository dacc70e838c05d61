/*
 * Holds the sign-in data of an AUTH reply; the constructor starts with no error code and an empty
 * Data, which Parse_AUTH fills in place.
 */
using UnityEngine;

public class StSeqResponse_AUTH : CIResponse {
	/// <summary>
	/// AUTHで返る認証情報
	/// </summary>
	public class Data {
		/// <summary>
		/// Stays -1 until a reply is read.
		/// </summary>
		public int		user_id			= -1;
		public string	sim_fqdn		= string.Empty;		// ゲームサーバ
		public string	act_fqdn		= string.Empty;		// アクションサーバ
		public string	act_port		= string.Empty;		// アクションサーバのポート
		public int		is_new_user		= 0;				// 1:アカウントを新規に作った
		public int		exist_user_name	= 0;				// 1:キャラ名登録済み
	}

	public Data m_data;	// 認証情報

	public StSeqResponse_AUTH() {
		res_code=(int)0; error=string.Empty;
		m_data = new Data();
	}
}
