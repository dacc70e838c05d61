/*
 * Text helpers for BBS messages: they escape and unescape a few HTML special characters and turn
 * literal \n and <BR> markers into newlines. They also find every [[...]] template with a lazy
 * regex, and either swap each one for the text that AppGlobal.ReplaceBBSTemplate returns or put
 * the known templates from AppGlobal.BBSTemplate on their own lines. Both template methods copy
 * the text between matches unchanged, and they return the input as it is when nothing matches.
 */
using System;
using System.Text.RegularExpressions;

using UnityEngine;

public class HTMLUtility
{
    public delegate string TemplateConverted(string input);

    public static string ProcessHTMLSPCharacter(string input)
    {
        // Ampersands are escaped first so the '&' in the entities added by the later lines is not
        // escaped again; for example "<" becomes "&lt;", not "&amp;lt;".
        input = input.Replace("&", "&amp;");
        input = input.Replace("\"", "&quot;");
        input = input.Replace("<", "&lt;");
        input= input.Replace(">", "&gt;");
        input = input.Replace(" " ,"&nbsp;"); //半角空白を置き換え
        return input;
    }

    public static string RestoreHTMLSPCharacter(string input)
    {
        input = input.Replace("&gt;", ">");
        input = input.Replace("&lt;", "<");
        input = input.Replace("&quot;", "\"");
        // Decodes "&amp;" after the other entities, so "&amp;lt;" becomes "&lt;" and is not
        // decoded again to "<".
        input = input.Replace("&amp;", "&");
        input = input.Replace("&nbsp;", " "); //泣く泣く半角空白を置き換える
        return input;
    }

    /// <summary>
    /// 改行処理(\nと<BR>タグが改行とみなされます)
    /// </summary>
    public static string ProcessNewLine(string src)
    {
        // Replaces the two-character sequence backslash-n, not an actual newline; only the exact
        // casings <BR> and <br> are matched.
        src = src.Replace("\\n", "\n");
        src = src.Replace("<BR>","\n");
        src = src.Replace("<br>","\n");
        return src;
    }
 
    /// <summary>
    /// BBSテンプレート置換処理
    /// </summary>
    public static string ReplaceTemplate(string message, TemplateConverted convert=null)
    {
        // The lazy .*? stops at the first ]], so "[[a]]x[[b]]" yields two matches; '.' does not
        // match a newline, so a template split across lines is left as plain text.
        Regex r = new Regex(@"\[\[.*?\]\]");
        Match m = r.Match(message);

       if(!m.Success){
            return message;
        }
        string ret = string.Empty;
        int offset = 0;
        while(m.Success)
        {
            //非マッチ文字列を取得
              int n = m.Index - offset;
            if(n > 0)
            {
                   ret += message.Substring(offset, n);
            }
            string temp = m.Value;

            //テンプレート文字列→置換文字列
            string template;
            bool isConvert = AppGlobal.ReplaceBBSTemplate(temp, out template);
            //θべるくEncodeするならここで行う
            if(convert != null && isConvert){
                template = convert(template);
            }
            ret += template;
            //次のデータ
            offset = m.Index+temp.Length;
             m = m.NextMatch();
         }

        //余りの文字列を取得
         int CountTemp = message.Length - offset;
        if (CountTemp > 0)
        {
            string tmp = message.Substring(offset, CountTemp);
            ret += tmp;
        }
        return ret;
    }

    /// <summary>
    /// BBSテンプレートにそれぞれに必要な分だけ改行します
    /// </summary>
    public static string LineFeedTemplate(string message)
    {
        Regex r = new Regex(@"\[\[.*?\]\]");
        Match m = r.Match(message);
        BBSTemplate[] data = AppGlobal.BBSTemplate;

       if(!m.Success){
            return message;
        }
        string ret = string.Empty;
        int offset = 0;
        while(m.Success)
        {
            //マッチテンプレートかどうか
            string temp = m.Value;
            bool bTemplateFlg = false;
            for(int i=0; i < data.Length; ++i){
                // A match counts as a known template only if it exactly equals some entry's
                // replace string; any other [[...]] text is copied without added line breaks.
                if(temp.CompareTo(data[i].replace) == 0){
                    bTemplateFlg = true;
                    break;
                }
            }
            //非マッチ文字列を取得
              int n = m.Index - offset;;
            if(n > 0){
                   ret += message.Substring(offset, n);

                if(bTemplateFlg){
                    // Adds a newline before a known template only when text precedes it since the
                    // last match and that text does not already end in one; for example
                    // "ab[[t]]cd" becomes "ab\n[[t]]\ncd".
                    if(ret[ret.Length-1] != '\n'){
                        ret += "\n";
                    }
                }
            }
            ret += temp;
            //次のデータ
            offset = m.Index + temp.Length;
            if(bTemplateFlg){
                if(offset < message.Length){
                    if(message[offset] != '\n'){
                        ret += "\n";
                    }
                }
            }
            m = m.NextMatch();
         }

        //余りの文字列を取得
        int DecLength = message.Length - offset;
        if (DecLength > 0)
        {
            string last = message.Substring(offset, DecLength);
            ret += last;
        }
        return ret;
    }

}
