/*
 * Opens the device mail client with a mailto URI to a fixed support address; subject and body are
 * escaped empty strings.
 */
using System;
using UnityEngine;

namespace Integration
{
    public class WriteUs : MonoBehaviour
    {
        public void SendEmail()
        {
            string email = "support@kids-games.example";
            string subject = MyEscapeURL(string.Empty);
            string body = MyEscapeURL(string.Empty);
            Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
        }

        private string MyEscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }
    }
}
