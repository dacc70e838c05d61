/*
 * Keeps one SIM_ResourceData and calls every listener in m_Delegates, skipping null entries,
 * whenever Resource is assigned or SetCP runs. Changes made through the object returned by the
 * getter do not notify anyone.
 */
using System.Collections.Generic;

namespace Shop
{
	/// <summary>
	/// リソース情報を持っておくクラス
	/// </summary>
	public class ResourceHolder
	{
		protected SIM_ResourceData m_Resource = new SIM_ResourceData();

		// 変更されたときに呼ばれるDelegate
		public delegate void Changed( SIM_ResourceData resource );
		public List<Changed> m_Delegates = new List<Changed>();

		// Delegateコール
		protected void CallChanged()
		{
			for( int i=0; i<m_Delegates.Count; i++ )
			{
				if( m_Delegates[i] == null ) { continue; }
				m_Delegates[i]( m_Resource );
			}
		} 

		// 情報の受け渡し
		public SIM_ResourceData Resource
		{
			get
			{
				return m_Resource;
			}

			set
			{
				m_Resource = value;
				CallChanged();
			}
		}

		public void SetCP( int cp )
		{
			m_Resource.cp = cp;
			CallChanged();
		}
	}

}
