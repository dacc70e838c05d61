/*
 * Turns a battle detail's result text into one ColorMessage per line. The constructor registers
 * each Sentence handler in a dictionary keyed by its Code(). ParseLine splits a line on spaces and
 * passes all the tokens to the handler whose code equals the first token. Parse first stores the
 * commander names and the player result in static fields the handlers read, then converts the
 * non-empty lines in order.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ReportParseResult
{
    /// <summary>
    /// パーサ
    /// </summary>
    public class Parser
    {
        private Dictionary<string, object> sentenceDict;
        
        public Parser()
        {
            sentenceDict = new Dictionary<string, object>();

			// AddSentence でパーサを登録する

			AddSentence( new Sentence_STRING() );
			AddSentence( new Sentence_SUP() );
			AddSentence( new Sentence_C_EXP() );
			AddSentence( new Sentence_M_EXP() );
			AddSentence( new Sentence_C_LV_UP() );
			AddSentence( new Sentence_M_LV_UP() );
			AddSentence( new Sentence_DP() );
			AddSentence( new Sentence_WOOD() );
			AddSentence( new Sentence_STONE() );
			AddSentence( new Sentence_IRON() );
			AddSentence( new Sentence_CRISTAL() );
			AddSentence( new Sentence_BASE() );
			AddSentence( new Sentence_NOT_BATTLE() );
			AddSentence( new Sentence_FAR_LAND() );
			AddSentence( new Sentence_INSUF_RULE() );
			AddSentence( new Sentence_BESIEGED() );
			AddSentence( new Sentence_PROTECTION() );
			AddSentence( new Sentence_GAME_MODE_HISTORY() );
			AddSentence( new Sentence_GAME_MODE_CEASEFIRE() );
			AddSentence( new Sentence_NEXT() );
			AddSentence( new Sentence_BEGINNER_TM() );
			AddSentence( new Sentence_UNDER_ALLY() );
			AddSentence( new Sentence_MAINTENANCE() );
			AddSentence( new Sentence_REIGN() );
        }
        
        private void AddSentence( SentenceBase sentence )
        {
            // If two sentences share a code, the one added later replaces the earlier one.
            sentenceDict[ sentence.Code() ] = sentence;
        }

        public ColorMessage ParseLine( string line, int index )
        {
            // Runs of spaces give no empty tokens, so a line of only spaces has length 0 and
            // returns null. A line "X 1 2" gives tokens X, 1, 2, and X picks the handler.
            string[] s = line.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if( s.Length <= 0 ){
                return null;
            }
            
            string command = s[0];
            // Unknown commands and failed conversions both give null, so the returned array can
            // contain null entries.
            if( sentenceDict.ContainsKey(command) ){
                SentenceBase sentence = sentenceDict[command] as SentenceBase;
                ColorMessage cm = sentence.Convert(s);
                if( cm == null ){
                    return null;
                }
                return cm;
            }else{
                return null;
            }
        }

        public ColorMessage[] Parse( SIM_ReportBattleDetail detail )
        {
            // These statics are set before any line is converted, because Commander names and
            // sentence results are read during Convert.
            ReportParse.Commander.m_AttackName = detail.comm_a.name;
            ReportParse.Commander.m_DefenseName = detail.comm_d.name;
            
            Sentence_LAIR_BATTLE.Result = ReportContextScript.GetPlayerResult();
            Sentence_RUIN_BATTLE.Result = Sentence_LAIR_BATTLE.Result;

            string str = detail.result;
            // Empty lines are dropped, so array positions count only non-empty lines. Text with no
            // lines returns null rather than an empty array.
            string[] text = str.Split(new Char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if( text.Length <= 0 ) {
                return null;
            }

            ColorMessage[] cms = new ColorMessage[text.Length];
            for( int i=0 ; i<text.Length ; i++ ){
                cms[i] = ParseLine(text[i], i);
            }
            return cms;
        }
    }
}
