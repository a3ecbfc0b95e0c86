/*
 * Simple popup that fills its three text fields and destroys itself from its back button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {

    public Text title_txt;
    public Text msg_txt;
    public Text btn_txt;

    /// <summary>
    /// The backBtnAction argument is not used.
    /// </summary>
    public void InitPopUp(string title, string msg, string btnText, string backBtnAction)
    {
        this.title_txt.text = title;
        this.msg_txt.text = msg;
        this.btn_txt.text = btnText;
      
    }

    public void BackBtn()
    {
        Destroy(this.gameObject);
    }


}
