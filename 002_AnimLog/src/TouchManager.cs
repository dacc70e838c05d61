using UnityEngine;

/// <summary>
/// Reads the touch screen once a frame for the field screens: a single tap (one finger down and
/// up again without moving past the drag threshold), a scroll (one finger moving) and their
/// positions. A touch that starts on a collider seen by the ray camera (the UI's) belongs to the
/// UI and is not counted. While disabled nothing counts as a tap or a scroll.
/// </summary>
public static class TouchManager
{
	// この距離（ピクセル）以上動いたらスクロール.
	public const float DRAG_THRESHOLD = 10.0f;
	// これ以上押し続けたらタップではない（秒）.
	public const float TAP_TIME_MAX = 0.5f;

	static bool s_Enable = true;
	static Camera s_RayCamera = null;
	static int s_Frame = -1;

	static bool s_Touching = false;
	static bool s_Scrolling = false;
	static bool s_SingleTap = false;
	static float s_TouchTime = 0.0f;
	static Vector2 s_StartPosition = Vector2.zero;
	static Vector2 s_ScrollDelta = Vector2.zero;
	static Vector3 s_TapPosition = Vector3.zero;
	static Vector3 s_TapPosition1st = Vector3.zero;

	public static void SetRayCamera( Camera camera )
	{
		s_RayCamera = camera;
	}

	public static void Enable()
	{
		s_Enable = true;
	}

	/// <summary>
	/// Drops the touch in progress; it counts again only after every finger has been lifted.
	/// </summary>
	public static void Disable()
	{
		s_Enable = false;
		s_Touching = false;
		s_Scrolling = false;
		s_SingleTap = false;
		s_ScrollDelta = Vector2.zero;
	}

	public static bool IsScrolling()
	{
		update();
		return s_Scrolling;
	}

	public static bool IsSingleTap()
	{
		update();
		return s_SingleTap;
	}

	/// <summary>
	/// How far the scrolling finger moved in this frame, in screen pixels.
	/// </summary>
	public static Vector2 GetScrollDeltaLength()
	{
		update();
		return s_ScrollDelta;
	}

	/// <summary>
	/// Where the last single tap was, in screen pixels.
	/// </summary>
	public static Vector3 GetTapPosition()
	{
		update();
		return s_TapPosition;
	}

	/// <summary>
	/// Where the first finger is (or was last), in screen pixels.
	/// </summary>
	public static Vector3 GetTapPosition1st()
	{
		update();
		return s_TapPosition1st;
	}

	static void update()
	{
		if( s_Frame == Time.frameCount )
		{
			return;
		}
		s_Frame = Time.frameCount;

		s_SingleTap = false;
		s_ScrollDelta = Vector2.zero;

		if( Input.touchCount <= 0 )
		{
			s_Touching = false;
			s_Scrolling = false;
			return;
		}

		Touch touch = Input.GetTouch( 0 );
		s_TapPosition1st = new Vector3( touch.position.x, touch.position.y, 0.0f );

		if( !s_Enable )
		{
			return;
		}

		switch( touch.phase )
		{
		case TouchPhase.Began:
			// UIへのタッチは対象外.
			if( s_RayCamera != null && Physics.Raycast( s_RayCamera.ScreenPointToRay( s_TapPosition1st ) ) )
			{
				s_Touching = false;
				break;
			}
			s_Touching = true;
			s_Scrolling = false;
			s_TouchTime = 0.0f;
			s_StartPosition = touch.position;
			break;

		case TouchPhase.Moved:
		case TouchPhase.Stationary:
			if( !s_Touching )
			{
				break;
			}
			s_TouchTime += Time.deltaTime;
			// 2本指以上はスクロール扱いにしない.
			if( Input.touchCount == 1 && (s_Scrolling || (touch.position - s_StartPosition).magnitude >= DRAG_THRESHOLD) )
			{
				s_Scrolling = true;
				s_ScrollDelta = touch.deltaPosition;
			}
			break;

		case TouchPhase.Ended:
			if( s_Touching && !s_Scrolling && Input.touchCount == 1 && s_TouchTime <= TAP_TIME_MAX )
			{
				s_SingleTap = true;
				s_TapPosition = new Vector3( touch.position.x, touch.position.y, 0.0f );
			}
			s_Touching = false;
			s_Scrolling = false;
			break;

		case TouchPhase.Canceled:
			s_Touching = false;
			s_Scrolling = false;
			break;
		}
	}
}
