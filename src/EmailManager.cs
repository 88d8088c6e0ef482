using System.Net;
using System.Net.Mail;
using UnityEngine;

/// <summary>
/// Mails the challenge from the stored "Username", signed in with the stored "Password", to the
/// stored "SenderID". Kept across scene loads until the game returns to the menu.
/// </summary>
public class EmailManager : MonoBehaviour {
	public string SmtpHost = "localhost";
	public int SmtpPort = 25;
	public bool EnableSsl = false;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Mail(string body)
	{
		MailMessage message = new MailMessage(PlayerPrefs.GetString("Username"), PlayerPrefs.GetString("SenderID"), "Challenge", body);
		SmtpClient client = new SmtpClient(SmtpHost, SmtpPort);
		client.EnableSsl = EnableSsl;
		client.Credentials = new NetworkCredential(PlayerPrefs.GetString("Username"), PlayerPrefs.GetString("Password"));
		client.Send(message);
		Debug.Log("Mail sent to " + PlayerPrefs.GetString("SenderID"));
	}
}
