using System.Collections.Generic;
using System.Xml;
using protocol;

/// <summary>
/// The task tables: tasks (Xml/PtTaskInfo), their goals (Xml/PtTaskCondInfo) and their awards
/// (Xml/PtTaskAwardInfo), each row keyed by TaskID. Names and descriptions are language keys,
/// read into TaskName and TaskDesc in the current language.
/// </summary>
public class TaskConfig
{
    public class TaskAwardInfo
    {
        /// <summary>
        /// 1 is cash and 9 is experience.
        /// </summary>
        public int GoodsID;
        public int Num;
    }

    public class TaskInfo
    {
        public int TaskID;
        public string TaskName;
        public string TaskDesc;
        /// <summary>
        /// The task whose award opens this one; 0 for none.
        /// </summary>
        public int PreTaskID;
        public int Sort;
        /// <summary>
        /// The goal: Param1 names its target (a building, resource or troop id, 0 for any) and
        /// Param3 the amount or level to reach.
        /// </summary>
        public EnumTaskCondType CondType;
        public int Param1;
        public int Param3;
        public List<TaskAwardInfo> TaskAwardList;

        // Language keys of TaskName and TaskDesc.
        internal int NameID;
        internal int DescID;
    }

    public static Dictionary<int, TaskInfo> TaskDict;

    public static void LoadXML(string taskFilepath, string condFilepath, string awardFilepath)
    {
        TaskDict = new Dictionary<int, TaskInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(taskFilepath))
        {
            if (node.Name == "Task")
            {
                TaskInfo info = new TaskInfo();
                info.TaskID = XmlConfigReader.Int(node, "TaskID");
                info.NameID = XmlConfigReader.Int(node, "TaskName");
                info.DescID = XmlConfigReader.Int(node, "TaskDesc");
                info.PreTaskID = XmlConfigReader.Int(node, "PreTaskID");
                info.Sort = XmlConfigReader.Int(node, "Sort");
                info.TaskAwardList = new List<TaskAwardInfo>();
                TaskDict.Add(info.TaskID, info);
            }
        }

        foreach (XmlNode node in XmlConfigReader.Rows(condFilepath))
        {
            if (node.Name == "Cond")
            {
                TaskInfo info = TaskDict[XmlConfigReader.Int(node, "TaskID")];
                info.CondType = (EnumTaskCondType)XmlConfigReader.Int(node, "CondType");
                info.Param1 = XmlConfigReader.Int(node, "Param1");
                info.Param3 = XmlConfigReader.Int(node, "Param3");
            }
        }

        foreach (XmlNode node in XmlConfigReader.Rows(awardFilepath))
        {
            if (node.Name == "Award")
            {
                TaskAwardInfo award = new TaskAwardInfo();
                award.GoodsID = XmlConfigReader.Int(node, "GoodsID");
                award.Num = XmlConfigReader.Int(node, "Num");
                TaskDict[XmlConfigReader.Int(node, "TaskID")].TaskAwardList.Add(award);
            }
        }

        RefreshTaskInfo();
    }

    public static TaskInfo GetTaskInfo(int id)
    {
        return TaskDict[id];
    }

    /// <summary>
    /// Reads the names and descriptions again after a language switch.
    /// </summary>
    public static void RefreshTaskInfo()
    {
        foreach (TaskInfo info in TaskDict.Values)
        {
            info.TaskName = LanguageConfig.GetText(info.NameID);
            info.TaskDesc = LanguageConfig.GetText(info.DescID);
        }
    }
}
