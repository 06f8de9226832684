// Stand-in for the game's web pages (GameDefine's WEB_ADDRESS on this machine): the last server
// address, the notice text, find password, the replays and the purchase pages, which answer unpaid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

public partial class GameServer
{
	private int		mOrderNo;
	
	private string ReplayFolder
	{
		get { return Path.Combine(DataFolder, "Replays"); }
	}
	
	private void ServeWeb()
	{
		while(mRunning)
		{
			HttpListenerContext c;
			try
			{
				c = mWeb.GetContext();
			}
			catch(Exception)
			{
				return;
			}
			Run(delegate() { Answer(c); });
		}
	}
	
	private void Answer(HttpListenerContext c)
	{
		MemoryStream body = new MemoryStream();
		c.Request.InputStream.CopyTo(body);
		NameValueCollection form = new NameValueCollection();
		Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		string type = c.Request.ContentType ?? string.Empty;
		if(type.StartsWith("multipart/form-data"))
		{
			ReadMultipart(body.ToArray(), type.Substring(type.IndexOf("boundary=") + 9).Trim('"'), form, files);
		}
		else
		{
			form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body.ToArray()));
		}
		
		byte[] page;
		lock(mLock)
		{
			page = Page(c.Request.Url.AbsolutePath, form, files);
		}
		c.Response.StatusCode = page != null ? 200 : 404;
		if(page != null)
		{
			c.Response.OutputStream.Write(page, 0, page.Length);
		}
		c.Response.Close();
	}
	
	private static bool IsPage(string path, string url)
	{
		return path.StartsWith(new Uri(url).AbsolutePath);
	}
	
	/// <summary>
	/// The page at path, or null when there is none.
	/// </summary>
	private byte[] Page(string path, NameValueCollection form, Dictionary<string, byte[]> files)
	{
		string text = null;
		if(IsPage(path, GameDefine.GAME_LOGIN_ADDR_PROT))
		{
			text = GameDefine.GAME_NETWORK_ADDRESS + ":" + GameDefine.GAME_NETWORK_PORT;
		}
		else if(IsPage(path, GameDefine.GAME_NETWORK_NOTICE_ADDRESS))
		{
			// The notice of the language (SvrPort), else the general one, else none.
			string file = Path.Combine(DataFolder, "notice." + form["SvrPort"] + ".txt");
			if(!File.Exists(file))
			{
				file = Path.Combine(DataFolder, "notice.txt");
			}
			text = File.Exists(file) ? File.ReadAllText(file) : string.Empty;
		}
		else if(IsPage(path, GameDefine.LAST_GAME_FINDPASSWORD_PATH))
		{
			// No mail goes out from here: "1" tells that the account exists and would get its password.
			string email = form["Account"] ?? string.Empty;
			text = mAccounts.Exists(x => x.EMail.Length > 0 && string.Equals(x.EMail, email, StringComparison.OrdinalIgnoreCase)) ? "1" : ERR_USER_NOT_EXIST;
		}
		else if(IsPage(path, GameDefine.REPLAY_UPLOAD_PATH))
		{
			byte[] video;
			if(!files.TryGetValue("FightVideo", out video))
			{
				return null;
			}
			string file = Path.Combine(ReplayFolder, ReplayPath(form["SaveToUserID"], form["VideoName"]));
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, video);
			text = "1";
		}
		else if(IsPage(path, GameDefine.REPLAY_CHECK_PATH))
		{
			// name=1 for each replay of the user that is kept, else name=0.
			StringBuilder sb = new StringBuilder();
			foreach(string name in (form["CheckList"] ?? string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				bool kept = File.Exists(Path.Combine(ReplayFolder, ReplayPath(form["UserID"], name)));
				sb.Append(name).Append(kept ? "=1;" : "=0;");
			}
			text = sb.ToString();
		}
		else if(IsPage(path, GameDefine.REPLAY_DOWNLOAD_PATH))
		{
			string file = Path.Combine(ReplayFolder, path.Substring(new Uri(GameDefine.REPLAY_DOWNLOAD_PATH).AbsolutePath.Length));
			return File.Exists(file) ? File.ReadAllBytes(file) : null;
		}
		else if(IsPage(path, GameDefine.RENBENOR_ADDRESS))
		{
			// A new order, which stays unpaid: no payment reaches this stand-in.
			text = HttpUtility.UrlEncode("{\"orderid\":\"" + (++mOrderNo) + "\",\"state\":\"unpaid\"}");
		}
		return text != null ? Encoding.UTF8.GetBytes(text) : null;
	}
	
	/// <summary>
	/// The download path of a replay: the user id in two-digit folders, then the name.
	/// </summary>
	private static string ReplayPath(string userId, string name)
	{
		string id = userId ?? string.Empty;
		if(id.Length % 2 == 1)
		{
			id = "0" + id;
		}
		string path = string.Empty;
		for(int i = 0; i < id.Length; i += 2)
		{
			path += id.Substring(i, 2) + "/";
		}
		return path + name + ".solrotor";
	}
	
	/// <summary>
	/// Splits a multipart form into its text fields and its files (the parts with a file name).
	/// </summary>
	private static void ReadMultipart(byte[] body, string boundary, NameValueCollection form, Dictionary<string, byte[]> files)
	{
		byte[] mark = Encoding.ASCII.GetBytes("--" + boundary);
		int start = body.AsSpan().IndexOf(mark);
		while(start >= 0)
		{
			int headStart = start + mark.Length + 2;
			int next = headStart < body.Length ? body.AsSpan(headStart).IndexOf(mark) : -1;
			if(next < 0)
			{
				return;
			}
			next += headStart;
			int headEnd = headStart + body.AsSpan(headStart).IndexOf(Encoding.ASCII.GetBytes("\r\n\r\n"));
			string head = Encoding.UTF8.GetString(body, headStart, headEnd - headStart);
			string name = Field(head, "name=");
			byte[] data = body.AsSpan(headEnd + 4, next - 2 - (headEnd + 4)).ToArray();
			if(head.Contains("filename"))
			{
				files[name] = data;
			}
			else
			{
				form[name] = Encoding.UTF8.GetString(data);
			}
			start = next;
		}
	}
	
	private static string Field(string head, string key)
	{
		int i = head.IndexOf(" " + key) + key.Length + 1;
		int end = head.IndexOfAny(new char[] { ';', '\r' }, i);
		return (end < 0 ? head.Substring(i) : head.Substring(i, end - i)).Trim('"');
	}
}
