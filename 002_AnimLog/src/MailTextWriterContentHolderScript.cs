/*
 * Holds one text writer Content value on a GameObject.
 */
using UnityEngine;

public class MailTextWriterContentHolderScript : MonoBehaviour {
	public TextWriterScript.Content Content;
}
