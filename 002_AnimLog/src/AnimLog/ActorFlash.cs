/*
 * Makes a monster group flash by passing ActMotion straight to the group's Act_Flash. The action
 * keeps no state, so Clear has nothing to reset.
 */
using UnityEngine;

namespace AnimLog
{
    namespace Action
    {
        /**
         * @brief	点滅.
         */
        public class ActorFlash : BaseMotionAction
        {
            public    ActorFlash()
            {
                
            }

            public    override   void    ActMotion( AnimLogGroupMonsterScript	Group )
            {
                Group.Act_Flash();
            }

            public    override   void    Clear()
            {
                
            } 
        }
    }
}
