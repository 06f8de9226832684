/// <summary>
/// Plain field holder that GameMain.GetLoginData fills for the network login request.
/// </summary>
public class LOGIN_DATA
{
    public int LoginType;
    public string Account;
    public string Password;
    public string MacCode;
    public string PlatKey;
    public byte LoginMode;
}
