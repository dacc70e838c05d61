/*
 * Helpers that set playback speed on animations and particle systems, and scale particle size,
 * across a GameObject and its children.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

namespace AnimLog
{
	static class Util
	{
		/// Animation 以下の全ての Animation 再生速度を調整
		/// 内包する AnimationState の再生速度の調整
		public static void SetPlaybackRate(UnityEngine.Animation anim,float rate)
		{
			// A null Animation is skipped; otherwise every AnimationState it holds gets the same
			// speed, so 2 doubles each clip's speed and 0.5 halves it.
			if(anim==null)return;
			
			IEnumerator ie=anim.GetEnumerator();
			UnityEngine.AnimationState anim_state;
			
			while(ie.MoveNext()){
				anim_state=(UnityEngine.AnimationState)ie.Current;//UnityEngine.AnimationState
				anim_state.speed=rate;
			}
			
		}
		
		/// ParticleSystem 以下の全ての Animation 再生速度を調整
		/// 子の ParticleSystem の再生速度の調整
		static public void SetPlaybackRate(UnityEngine.ParticleSystem particle,float rate)
		{
			if(particle==null)return;
			particle.playbackSpeed=rate;
		}
		/// 再生レートの変更 適応
		static public void ApplayPlaybackRate(GameObject obj,float rate){
			
			if(obj==null)return;

			// Sets the object's own Animation first, then every Animation and ParticleSystem found
			// by GetComponentsInChildren, which includes obj itself but skips inactive children.
			SetPlaybackRate(obj.GetComponent<UnityEngine.Animation>(),rate );
			UnityEngine.Animation[] anims=obj.GetComponentsInChildren<UnityEngine.Animation>();
			for(int i=0;i<anims.Length;i++){
				SetPlaybackRate(anims[i],rate );
			}

            UnityEngine.ParticleSystem[] particles = obj.GetComponentsInChildren<UnityEngine.ParticleSystem>();

            for (int i = 0; i < particles.Length; i++)
            {
                SetPlaybackRate(particles[i], rate);
            }
		}

		
		/// 子以下のパーティクルの大きさを調整
		static public void ScaleParticles(GameObject gObj,float scale){
			
			// Passing true includes inactive particle systems, unlike ApplayPlaybackRate. gObj
			// must not be null.
			UnityEngine.ParticleSystem[] particles=gObj.GetComponentsInChildren<UnityEngine.ParticleSystem>(true);
			
			foreach(UnityEngine.ParticleSystem p in particles){
				// Multiplies the current size, so repeated calls compound: a start size of 2
				// scaled by 0.5 twice becomes 0.5.
				p.startSize*=scale;
			}
		}
		
	}
}
