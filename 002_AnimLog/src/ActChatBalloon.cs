using UnityEngine;

/// <summary>
/// A player's chat balloon: Open shows it with a message, SetScale turns it to the side it
/// should point to (x -1 for the left).
/// </summary>
public class ActChatBalloon : MonoBehaviour
{
	public	SpriteText	m_text;		//	吹き出しの文字

	//--------------------------------------------------
	public void Open( string _message )
	{
		if( m_text != null ){
			m_text.Text = _message;
		}
		gameObject.SetActive(true);
	}

	//--------------------------------------------------
	public void SetScale( float _x, float _y )
	{
		transform.localScale = new Vector3(_x, _y, transform.localScale.z);
	}
}
