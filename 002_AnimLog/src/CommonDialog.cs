/**
 * @file ダイアログベーススクリプト
 */
using UnityEngine;

/**
 * ダイアログベーススクリプトクラス
 *
 * @note	ダイアログ基本機能を集約をしたクラス
 */
[AddComponentMenu("Scripts/CommonMenu/Dialog")]
public abstract class CommonDialog : MonoBehaviour 
{
    /**
     * オープンダイアログイニシャラライズ
     */
    public abstract void OpenDialogInitialize();

    /**
     * クローズダイアログファイナライズ
     */
    public abstract void CloseDialogFinalize();

    /**
     * ダイアログのオープン表示
     */
    public void OpenDialog()
    {
        // Activated first, so that SetButton and the subclass's OpenDialogInitialize run on an
        // active hierarchy.
        gameObject.SetActive(true);
		GenericWindow window = GetComponentInChildren<GenericWindow>();
		if (window != null) {
			window.SetButton();
		}
        OpenDialogInitialize();
    }

    /**
     * ダイアログのクローズ表示
     */
    public void CloseDialog()
    {
        // Does nothing if the dialog or any of its parents is inactive, so CloseDialogFinalize is
        // skipped in that case.
        if (gameObject.activeInHierarchy)
        {
            CloseDialogFinalize();

            gameObject.SetActive(false);
        }
    }
}
