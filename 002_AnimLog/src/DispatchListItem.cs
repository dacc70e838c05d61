/*
 * One row of the dispatch list. Setup stores the ids and jump callbacks supplied by its owner and
 * fills the row's texts. The three tap handlers pass the stored ids back to those callbacks, and
 * the row holds nothing beyond what Setup received.
 */
using UnityEngine;

/*==========================================================================*/
/* CLASS                                                                    */
/*==========================================================================*/
/*--------------------------------------------------------------------------*/
public class DispatchListItem : MonoBehaviour
{
   /*==========================================================================*/
   /*  ENUM                                                                    */
   /*==========================================================================*/
   // (none)
   
   /*==========================================================================*/
   /*  CONST                                                                   */
   /*==========================================================================*/
   // (none)
   
   /*==========================================================================*/
   /*  STRUCT                                                                  */
   /*==========================================================================*/
   public struct SetupInfo
   {
      /// <summary>
      /// Field ids that the A and B coordinate buttons pass, in that order, to the coordinates
      /// callback.
      /// </summary>
      public int	field_id_a;
      public int 	field_id_b;
      
      public string	field_name_a;
      public string	field_name_b;
	  
	  /// <summary>
	  /// Passed to the user callback by the player button.
	  /// </summary>
	  public int	user_id;
      public string	player_name;
      public string	alliance_name;
      
	  /// <summary>
	  /// Formatted arrival text. An empty string makes Setup show the other title and hide the time
	  /// text.
	  /// </summary>
	  public string	arrival_time;
   }
   
   /*==========================================================================*/
   /*  DELEGATE                                                                */
   /*==========================================================================*/
   public delegate void DelegateJump(int _id);
   
   /*==========================================================================*/
   /* VARIABLE                                                                 */
   /*==========================================================================*/
   // public static
   // (none)
   
   // protected static
   // (none)
   
   // public
   // (none)
   
   // private static
   // (none)
   
   // private
   [SerializeField] private SystemText_Active2Script		coordinates_a_text = null;
   [SerializeField] private SystemText_Active2Script		coordinates_b_text = null;
   [SerializeField] private SystemText_Active2Script		player_name_text = null;
   [SerializeField] private SystemText_Active2Script		alliance_name_text = null;
   
   [SerializeField] private SpriteText						arrival_time_title = null;
   [SerializeField] private SpriteText						arrival_time_text = null;
   
   /// <summary>
   /// Either callback may be null, in which case its tap handlers do nothing.
   /// </summary>
   private DelegateJump							delegateJumpUser = null;
   private DelegateJump							delegateJumpCoordinates = null;
   
   private int									numUserID;
   private int									numFieldID_A;
   private int									numFieldID_B;
   
   // property
   // (none)
   
   /*==========================================================================*/
   /*  FUNCTION                                                                */
   /*==========================================================================*/
   /*--------------------------------------------------------------------------*/
   // public
   public void Setup(DelegateJump _delegate_jump_user, DelegateJump _delegate_jump_coordinates, SetupInfo _setup_info)
{
   delegateJumpUser		= _delegate_jump_user;
   delegateJumpCoordinates	= _delegate_jump_coordinates;
   
   numUserID		= _setup_info.user_id;
   numFieldID_A		= _setup_info.field_id_a;
   numFieldID_B		= _setup_info.field_id_b;
   
   coordinates_a_text.Text		= _setup_info.field_name_a;
   coordinates_b_text.Text		= _setup_info.field_name_b;
   player_name_text.Text		= _setup_info.player_name;
   alliance_name_text.Text		= _setup_info.alliance_name;
				
   // Compared only against string.Empty, so a null arrival_time takes the else branch.
   if(_setup_info.arrival_time == string.Empty) {
		arrival_time_title.Text = MLTable.GetString(2257);
		arrival_time_text.gameObject.SetActive(false);
	} else {
		// Strips the "([UNIT_COUNT])" placeholder from the title text before showing it.
		arrival_time_title.Text = MLTable.GetString(2256).Replace("([UNIT_COUNT])", string.Empty);
		arrival_time_text.gameObject.SetActive(true);
		arrival_time_text.Text		= _setup_info.arrival_time;
	}
	
}
   
   /*==========================================================================*/
   /*  UI EVENT                                                                */
   /*==========================================================================*/
   /*--------------------------------------------------------------------------*/
   /*! プレイヤーボタンタップ
    */
   // private
private void TapPlayerButton()
{
   if(delegateJumpUser != null)
   {
      delegateJumpUser(numUserID);
   }
}
   /*--------------------------------------------------------------------------*/
   /*! ポジションボタンーAタップ
    */
   // private
   private void TapCoordinatesButtonA()
{
   if(delegateJumpCoordinates != null)
   {
      delegateJumpCoordinates(numFieldID_A);
   }
}
   /*--------------------------------------------------------------------------*/
   /*! ポジションボタンーBタップ
    */
   // private
   private void TapCoordinatesButtonB()
{
   // The B button sends the second field id through the same callback as the A button.
   if(delegateJumpCoordinates != null)
   {
      delegateJumpCoordinates(numFieldID_B);
   }
}
}
