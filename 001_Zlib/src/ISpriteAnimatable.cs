using UnityEngine;

public interface ISpriteAnimatable
{
	// takes an elapsed time and moves the animation forward if needed; return false if no animation was run
	bool StepAnim(float time);

	// double linked list implementation; simplifies animated sprite management in SpriteRoot
	ISpriteAnimatable prev{get;set;}
	ISpriteAnimatable next{get;set;}
}
