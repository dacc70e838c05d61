/*
 * Holds the output: a Scene is an ordered list of Cuts, and each Cut is an ordered list of
 * actions.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace AnimLog.Script
{
	/** カットクラス */
	public class Cut
	{
		public List<BaseAction>	m_Actions = new List<BaseAction>();

		public Cut()
		{
		}
	}

	/** シーンクラス */
	public class Scene
	{
		public List<Cut>		m_Cuts = new List<Cut>();
		
		public Scene()
		{
		}

		public void Clear()
		{
			m_Cuts.Clear();
		}
	}
}
