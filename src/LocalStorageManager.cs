/*
 * Stores a list of building records in a text file under the application's persistent data folder,
 * one record per line. Each line holds six fields joined by @: BuildID, BuildItemID, Level, State,
 * PosX and PosY. Start must run first, because it builds PATH, creates the UserData folder and
 * appends the file name, and the write and read methods use PATH as the full file path.
 */
using UnityEngine;
using System.Collections.Generic;
using dataprotocol;
using System;
using System.IO;
using System.Text;

public class LocalStorageManager : MonoBehaviour
{
    private static LocalStorageManager sInstance = null;
    public static LocalStorageManager instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject obj = GameObject.Find("Net_Control");
                if (obj != null)
                {
                    sInstance = obj.GetComponent<LocalStorageManager>();
                }
            }
            return sInstance;
        }
    }

    private string PATH;
    private char SpotChar;

	// Use this for initialization
	void Start () 
    {
        // The instance registers itself here, so later lookups do not depend on finding the
        // Net_Control object by name.
        if (sInstance == null)
        {
            sInstance = gameObject.GetComponent<LocalStorageManager>();
        }
        PATH = Application.persistentDataPath + "/UserData";
        Debug.Log(PATH);
        SpotChar = '@';
        CreateFile();
	}

    void CreateFile()
    {
        DirectoryInfo dir = new DirectoryInfo(PATH);
        if (!dir.Exists)
        {
            dir.Create();
        }
        PATH += "/BuildingWarInfo.txt";
    }

    public void ReflashBuildingWarInfo(List<CntUserBuildInfo> buildingwarlist)
    {
        // Opens the file without append, so the whole file is replaced by the given list; an empty
        // list leaves an empty file.
        StreamWriter sw = new StreamWriter(PATH, false, Encoding.UTF8);
        foreach(CntUserBuildInfo bwi in buildingwarlist)
        {
            StringBuilder sb = new StringBuilder(bwi.BuildID.ToString());
            sb.Append(SpotChar);
            sb.Append(bwi.BuildItemID);
            sb.Append(SpotChar);
            sb.Append(bwi.Level);
            sb.Append(SpotChar);
            sb.Append(bwi.State);
			sb.Append(SpotChar);
			sb.Append(bwi.PosX);
			sb.Append(SpotChar);
			sb.Append(bwi.PosY);
            sw.WriteLine(sb.ToString());
        }
        sw.Close();
        sw.Dispose();
    }

    public void AppandBuildingWarInfo(CntUserBuildInfo info)
    {
        // Appends one record, creating the file first if it does not exist yet.
        StreamWriter sw = new StreamWriter(PATH, true, Encoding.UTF8);
        StringBuilder sb = new StringBuilder(info.BuildID.ToString());
        sb.Append(SpotChar);
        sb.Append(info.BuildItemID);
        sb.Append(SpotChar);
        sb.Append(info.Level);
        sb.Append(SpotChar);
        sb.Append(info.State);
		sb.Append(SpotChar);
		sb.Append(info.PosX);
		sb.Append(SpotChar);
		sb.Append(info.PosY);
        sw.WriteLine(sb.ToString());
        sw.Close();
        sw.Dispose();
    }

    public List<CntUserBuildInfo> ReadBuildingWarInfo()
    {
        List<CntUserBuildInfo> list = new List<CntUserBuildInfo>();
        // A missing file gives an empty list rather than an error.
        if (!File.Exists(PATH))
        {
            return list;
        }
        StreamReader sr = new StreamReader(PATH, Encoding.UTF8);
        string str;
        CntUserBuildInfo bwi = new CntUserBuildInfo();
        while ((str = sr.ReadLine()) != null)
        {
            if (AnalyseBuildingWarInfo(ref str, ref bwi))
            {
                list.Add(bwi);
            }
        }
        sr.Close();
        sr.Dispose();
        return list;
    }

    /// <summary>
    /// Example: 12@3005@2@1@40@-7 gives BuildID 12, BuildItemID 3005, Level 2, State 1, PosX 40 and
    /// PosY -7. A line without exactly six fields returns false and is skipped; a non-numeric
    /// field, or a Level or State outside 0 to 255, makes Parse throw.
    /// </summary>
    bool AnalyseBuildingWarInfo(ref string warinfo, ref CntUserBuildInfo bwi)
    {
        string[] sp1 = warinfo.Split(SpotChar);
        if (sp1.Length != 6)
        {
            return false;
        }
        // A new object is created for every line, so each list entry stays distinct even though
        // ReadBuildingWarInfo passes in the same variable each time.
        bwi = new CntUserBuildInfo();
        bwi.BuildID = int.Parse(sp1[0]);
        bwi.BuildItemID = int.Parse(sp1[1]);
        bwi.Level = byte.Parse(sp1[2]);
        bwi.State = byte.Parse(sp1[3]);
		bwi.PosX = int.Parse(sp1[4]);
		bwi.PosY = int.Parse(sp1[5]);
        return true;
    }
}
