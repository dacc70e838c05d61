/*
 * Static helpers that report whether a game object is still playing. One checks an Animation found
 * on the object or its children, and the other checks every ParticleSystem beneath it. Both return
 * false for a null object.
 */
using System;
using UnityEngine;

namespace AnimLog
{
    namespace Action
    {
        public static class Utl
        {
            /**
             * @brief	再生中かどうか.
             */
            public static bool    isPlaying( GameObject    instance )
            {
                if( instance == null )
                {
                    return false;
                }

                // Only the first Animation found is checked, so other Animation components further
                // down the hierarchy are ignored.
                Animation animation = instance.GetComponentInChildren<Animation>();

                if( animation != null && animation.isPlaying == true )
                {
                    return true;
                }

                return false;
            }

            /**
             * @brief	パーティクル再生中かどうか.
             */
            public static bool    isPlayingParticle( GameObject    instance )
            {
                if( instance == null )
                {
                    return false;
                }

                // The search includes the object itself. The loop returns true as soon as any
                // system is alive, so an empty array gives false.
                ParticleSystem    [] particleSystems = instance.GetComponentsInChildren<ParticleSystem>();

                foreach( ParticleSystem particleSystem in particleSystems )
                {
                    if( particleSystem == null )
                    {
                        continue;
                    }

                    if( particleSystem.IsAlive() == false )
                    {
                        continue;
                    }

                    return true;
                }

                return false;
            }
        }
    }
}
