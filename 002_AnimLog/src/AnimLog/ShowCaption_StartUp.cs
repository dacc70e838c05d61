/*
 * Caption action for start-up. Start creates the start-up caption prefab from the shared
 * properties, attaches it to the scene root, and then runs the base Start.
 */
using System;

namespace AnimLog
{
    namespace Action
    {
        public class ShowCaption_StartUp : ShowCaption_Base
        {
            public    ShowCaption_StartUp()
            {
                
            }

            public    override   void    Start()
            {
                m_Instance = UnityEngine.Object.Instantiate( m_Components.m_Properties.Captions.m_PrefabStartUp ) as UnityEngine.GameObject;
				
                SceneManager.AppendSceneRoot( m_Instance );

                // The base Start runs last, after m_Instance already holds the attached caption.
                base.Start();
            }
        }
    }
}
