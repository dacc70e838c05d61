/*
 * Queues text items for each shared font, then writes them font by font in a coroutine, pausing
 * m_WaitForSeconds after each font. For each font, the coroutine calls DrawBegin, then SetText and
 * the done callback for every queued item, then DrawEnd. Every Add and Remove stops a write in
 * progress, so fonts already drawn keep their new text and the rest keep their old text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TextWriterScript : MonoBehaviour
{
	public float m_WaitForSeconds = 0.5f;

	/// <summary>
	/// Keys are never removed, so a font keeps being redrawn on each write, even with an empty
	/// list.
	/// </summary>
	Dictionary< SharedSystemFontBaseScript, List<Content> > m_SharedSystemFontDictionary = new Dictionary<SharedSystemFontBaseScript, List<Content>>();

	/// <summary>
	/// True from WriteText until the coroutine finishes, including the wait after the last font, or
	/// until an Add or Remove stops it.
	/// </summary>
	public bool Writing { get; set; }

    //-------------------------------------------------------------------
	// Writes the queue and keeps it, for texts that are changed and written again.
	public void WriteText()
	{
		WriteText( false );
	}

    //-------------------------------------------------------------------
	public void WriteText( bool listClear )
	{
		Writing = true;
		// The coroutine is started by name so that StopCoroutine("coWriteText") in Add and Remove
		// can stop it.
		StartCoroutine( "coWriteText", listClear );
	}

	IEnumerator coWriteText( bool listClear )
	{
		foreach( var pair in m_SharedSystemFontDictionary )
		{
			var script = pair.Key;
			script.DrawBegin();

			var contentList = pair.Value;

			foreach( var content in contentList )
			{
				script.SetText( content.rect, content.text, content.size, content.color, content.align );
				// done runs right after its item is set, before DrawEnd has pushed the font's text
				// to its texture.
				if( content.done != null )
				{
					content.done();
				}
			}

			script.DrawEnd();

			// The wait also follows the last font: three fonts at 0.5 s keep Writing true for
			// about 1.5 s.
			yield return new WaitForSeconds( m_WaitForSeconds );
		}

		// Without listClear the same queue is written again on the next WriteText. With it the
		// lists are emptied but the fonts stay, as in Remove, so that writing an empty queue later
		// (a folder with no mail) still clears their textures.
		if( listClear )
		{
			foreach( var pair in m_SharedSystemFontDictionary )
			{
				pair.Value.Clear();
			}
		}

		Writing = false;
	}

	// 追加系メソッド-------------------------------------------------------------------

	public Content Add( SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, Action done = null )
	{
		return Add( sharedSystemFont, rect, text, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, done );
	}

	public Content Add( SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, Color color, Action done = null )
	{
		return Add( sharedSystemFont, rect, text, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, done );
	}

	public Content Add( SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, FontRenderTexture.EAlign align, Action done = null )
	{
		return Add( sharedSystemFont, rect, text, Color.white, align, done );
	}

	public Content Add( SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, Color color, FontRenderTexture.EAlign align, Action done = null )
	{
		// Items added without a size use 20.
		return Add( sharedSystemFont, rect, text, 20f, color, align, done );
	}

	public Content Add( SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, float size, Action done = null )
	{
		return Add( sharedSystemFont, rect, text, size, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, done );
	}

	public Content Add( SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, float size, Color color, Action done = null )
	{
		return Add( sharedSystemFont, rect, text, size, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, done );
	}

	public Content Add( SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, float size, FontRenderTexture.EAlign align, Action done = null )
	{
		return Add( sharedSystemFont, rect, text, size, Color.white, align, done );
	}

	public Content Add( SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, float size, Color color, FontRenderTexture.EAlign align, Action done = null )
	{
		// Stopped before the lists change, so the coroutine never resumes over a list that changed
		// under it.
		StopCoroutine( "coWriteText" );
		Writing = false;

		var content = new Content( rect, text, size, color, align, done );

		List<Content> contentList = null;

		if (m_SharedSystemFontDictionary.ContainsKey( sharedSystemFont ))
		{
			contentList = m_SharedSystemFontDictionary[ sharedSystemFont ];
		}
		else
		{
			contentList = new List<Content>();
			m_SharedSystemFontDictionary.Add( sharedSystemFont, contentList );
		}
		
		contentList.Add( content );

		return content;
	}

	// 削除系メソッド-------------------------------------------------------------------

	public void Remove()
	{
		StopCoroutine( "coWriteText" );
		Writing = false;

		foreach( var pair in m_SharedSystemFontDictionary )
		{
			var contentList = pair.Value;
			contentList.Clear();
		}
	}

	public void Remove( Content content )
	{
		StopCoroutine( "coWriteText" );
		Writing = false;

		foreach( var pair in m_SharedSystemFontDictionary )
		{
			var contentList = pair.Value;

			// Contents are matched by reference, and only the first list holding the item loses
			// it.
			if (contentList.Contains( content ))
			{
				contentList.Remove( content );
				break;
			}
		}
	}

	public void Remove( SharedSystemFontBaseScript script )
	{
		// Unknown fonts are ignored and do not stop a write in progress.
		if( m_SharedSystemFontDictionary.ContainsKey( script ))
		{
			StopCoroutine( "coWriteText" );
			Writing = false;

			var contentList = m_SharedSystemFontDictionary[ script ];
			contentList.Clear();
		}
	}

	/// <summary>
	/// One queued item; its fields are read when the write reaches it, so changes made before then
	/// are still drawn.
	/// </summary>
	public class Content
	{
		public Rect rect;
		public string text;
		public float size;
		public Color color;
		public FontRenderTexture.EAlign align;
		public Action done;

		public Content( Rect rect, string text, float size, Color color, FontRenderTexture.EAlign align, Action done )
		{
			this.rect = rect;
			this.text = text;
			this.size = size;
			this.color = color;
			this.align = align;
			this.done = done;
		}
	}
}
