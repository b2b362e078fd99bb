/*
 * Opens the mail client with a prefilled feedback subject and body.
 */
using UnityEngine;

public class SendMail : MonoBehaviour
{
    public void EmailUs () {
        string email = "seldavocontact@gmail.com";
        string subject = MyEscapeURL("[LIGHT FLIGHT FEEDBACK]");
        string body = MyEscapeURL("Please Enter your message here\n\n\n\n");

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

   string MyEscapeURL (string url) {
       return WWW.EscapeURL(url).Replace("+", "%20");
   }
}
