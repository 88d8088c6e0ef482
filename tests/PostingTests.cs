/*
 * Checks that a hit, a loaded round that fires, hands the typed challenge to the chosen sharing
 * route. That route is either an immediate social post or a mail sent over SMTP to a listener run
 * by the test. The mail test points Scenes.SmtpPort at that listener before the Game starts and
 * resets the port afterwards.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PostingTests
{
	/// <summary>
	/// Quad300 is the chamber the revolver tests show firing without a spin, so this sequence ends
	/// in a shot.
	/// </summary>
	static readonly string Hit = "wait 2.5\nclick InputBox\ntype InputBox Dance on the table\n" + string.Format(Game.RevolverLoaded, "Quad300") + "\n" + Game.Fire;

	[Theory]
	[InlineData("Facebook_btn", "facebook: posted \"Dance on the table\"")]
	[InlineData("Twitter_btn", "twitter: posted \"Dance on the table\"")]
	public void AHitPostsTheChallengeAtOnce(string button, string post)
	{
		Game game = new Game("MainMenu");
		game.Do(Game.ToMenu + "\nclick Play\nclick PaidMedia_btn\nclick {0}\nclick Play_btn\nclick Magnum", button);
		Assert.Contains(post, game.Do(Hit));
	}

	// A small SMTP listener on this machine: answers each command and keeps what it was sent, up
	// to the end of the first mail.
	static Task<string> ReceiveOneMail(TcpListener listener)
	{
		// Runs on a worker thread so the game can connect while the test drives it; the task ends
		// at the body's lone dot, at QUIT, or when the client closes.
		return Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				StreamReader reader = new StreamReader(client.GetStream());
				StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
				StringBuilder received = new StringBuilder();
				bool inData = false;
				writer.WriteLine("220 localhost");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					received.Append(line).Append('\n');
					if (inData)
					{
						if (line == ".") { writer.WriteLine("250 OK"); break; }
					}
					else if (line.StartsWith("DATA")) { inData = true; writer.WriteLine("354 Go on"); }
					else if (line.StartsWith("QUIT")) { writer.WriteLine("221 Bye"); break; }
					else writer.WriteLine("250 OK");
				}
				// Removing "=" before a line end joins quoted-printable soft line breaks, so the
				// expected body text can be matched whole.
				return received.ToString().Replace("=\n", "");
			}
		});
	}

	[Theory]
	[InlineData(true, "Checkout this video: https://example.com/v/42")]
	[InlineData(false, "Dance on the table")]
	public void WithMailChosenAHitMailsTheLinkOrTheChallenge(bool youtube, string body)
	{
		// Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Scenes.SmtpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
		try
		{
			Task<string> mail = ReceiveOneMail(listener);
			Game game = new Game("MainMenu");
			game.Do(Game.ToMenu + "\nclick Play\nclick PaidMedia_btn");
			if (youtube) game.Do("click Youtube_btn\ntype Youtube_Input https://example.com/v/42");
			game.Do("click Mail_btn\ntype Mail_UserID me@example.com\ntype Mail_Password secret\ntype Mail_Recipient you@example.com\nclick Play_btn\nclick Magnum");
			game.Do(Hit + "\nwait 4.4");
			// No mail arrives within 4.4 s of the shot; the sending panel shows by 4.6 s and the
			// send is logged by 5.1 s.
			Assert.False(mail.IsCompleted);
			Assert.Contains("shown Panel_SendingMail", game.Do("wait 0.2"));
			Assert.Contains("log: Mail sent to you@example.com", game.Do("wait 0.5"));
			Assert.True(mail.Wait(5000));
			Assert.Contains("MAIL FROM:<me@example.com>", mail.Result);
			Assert.Contains("RCPT TO:<you@example.com>", mail.Result);
			Assert.Contains(body, mail.Result);
		}
		finally
		{
			listener.Stop();
			// Resetting the port keeps later Games from aiming at the stopped listener.
			Scenes.SmtpPort = 2525;
		}
	}
}
