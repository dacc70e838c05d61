/*
 * Caption action for battle start. Start creates the battle-start caption prefab from the shared
 * properties, attaches it to the scene root, and then runs the base Start.
 */
using System;

namespace AnimLog
{
    namespace Action
    {
        public class ShowCaption_BattleStart : ShowCaption_Base
        {
            public    ShowCaption_BattleStart()
            {
                
            }

            public    override   void    Start()
            {
                m_Instance = UnityEngine.Object.Instantiate( m_Components.m_Properties.Captions.m_PrefabBattleStart ) as UnityEngine.GameObject;
				
				SceneManager.AppendSceneRoot( m_Instance );

                // The base Start runs last, after m_Instance already holds the attached caption.
                base.Start();
            }
        }
    }
}
