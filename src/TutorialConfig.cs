/*
 * Loads the guide's tasks from an XML file into two static dictionaries keyed by task id and
 * records the highest task id seen. Each task holds its finish condition and parameters, plus a
 * nested dictionary of its steps keyed by step id. LoadXML rebuilds all of this from scratch and
 * must run before any getter. ReadStep turns one Step element into a TutorialStep, and the getters
 * look up tasks and steps by id.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The newbie guide table (Xml/TutorialInfo): one Task element per guide task, ids from 1,
/// holding one Step element per step, ids from 1.
/// </summary>
public class TutorialConfig
{
    /// <summary>
    /// The last task of the guide.
    /// </summary>
    public static int maxTaskID;

    private static Dictionary<int, TutorialInfo> TutorialInfoDict;

    private static Dictionary<int, Dictionary<int, TutorialStep>> TutorialStepDict;

    public static void LoadXML(string filepath)
    {
        // This is reset before reading, so a reload from a smaller file does not keep an old,
        // larger maximum.
        maxTaskID = 0;
        TutorialInfoDict = new Dictionary<int, TutorialInfo>();
        TutorialStepDict = new Dictionary<int, Dictionary<int, TutorialStep>>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Task")
            {
                int taskId = XmlConfigReader.Int(node, "ID");
                TutorialInfo info = new TutorialInfo();
                info.finishConditions = (FinishConditions)XmlConfigReader.Int(node, "finishConditions");
                info.FCParams = XmlConfigReader.IntArray(node, "FCParams");
                info.SEParams = XmlConfigReader.IntArray(node, "SEParams");
                TutorialInfoDict.Add(taskId, info);
                // Task ids need not be in order: for tasks 1, 3, 2, maxTaskID ends at 3. It stays
                // 0 when the file has no Task element.
                if (taskId > maxTaskID)
                {
                    maxTaskID = taskId;
                }

                Dictionary<int, TutorialStep> steps = new Dictionary<int, TutorialStep>();
                // Only direct children named Step are read. A repeated step id inside one task
                // makes Add throw, but the same step id may appear in different tasks.
                foreach (XmlNode stepNode in node.ChildNodes)
                {
                    if (stepNode.Name == "Step")
                    {
                        steps.Add(XmlConfigReader.Int(stepNode, "ID"), ReadStep(stepNode));
                    }
                }
                TutorialStepDict.Add(taskId, steps);
            }
        }
    }

    private static TutorialStep ReadStep(XmlNode node)
    {
        TutorialStep step = new TutorialStep();
        step.isShowText = XmlConfigReader.Int(node, "isShowText");
        step.TextID = XmlConfigReader.Int(node, "TextID");
        step.ShowContinueLable = XmlConfigReader.Int(node, "ShowContinueLable");
        step.isShowArrow = XmlConfigReader.Int(node, "isShowArrow");
        step.arrowType = (ArrowType)XmlConfigReader.Int(node, "arrowType");
        step.ATParams = XmlConfigReader.IntArray(node, "ATParams");
        step.ArrowRato = XmlConfigReader.Vector(node, "ArrowRato");
        step.CanSelectBuild = XmlConfigReader.Int(node, "CanSelectBuild");
        // Each int is cast into a new OperationEnum array of the same length, one element at a
        // time, so an empty list gives an empty array.
        int[] operations = XmlConfigReader.IntArray(node, "ShielUserOperation");
        step.ShielUserOperation = new OperationEnum[operations.Length];
        for (int i = 0; i < operations.Length; i++)
        {
            step.ShielUserOperation[i] = (OperationEnum)operations[i];
        }
        step.MainUIHideBtn = XmlConfigReader.IntArray(node, "MainUIHideBtn");
        // Arrow and text positions are read separately for five aspect ratios plus Other, so every
        // step carries all twelve vectors whatever the screen shape.
        step.ArrowPosi_4_3 = XmlConfigReader.Vector(node, "ArrowPosi_4_3");
        step.ArrowPosi_3_2 = XmlConfigReader.Vector(node, "ArrowPosi_3_2");
        step.ArrowPosi_16_9 = XmlConfigReader.Vector(node, "ArrowPosi_16_9");
        step.ArrowPosi_16_10 = XmlConfigReader.Vector(node, "ArrowPosi_16_10");
        step.ArrowPosi_5_3 = XmlConfigReader.Vector(node, "ArrowPosi_5_3");
        step.ArrowPosi_Other = XmlConfigReader.Vector(node, "ArrowPosi_Other");
        step.TextPosi_4_3 = XmlConfigReader.Vector(node, "TextPosi_4_3");
        step.TextPosi_3_2 = XmlConfigReader.Vector(node, "TextPosi_3_2");
        step.TextPosi_16_9 = XmlConfigReader.Vector(node, "TextPosi_16_9");
        step.TextPosi_16_10 = XmlConfigReader.Vector(node, "TextPosi_16_10");
        step.TextPosi_5_3 = XmlConfigReader.Vector(node, "TextPosi_5_3");
        step.TextPosi_Other = XmlConfigReader.Vector(node, "TextPosi_Other");
        return step;
    }

    public static TutorialInfo GetTutorialInfo(int taskId)
    {
        // Throws KeyNotFoundException for a task id that was not loaded.
        return TutorialInfoDict[taskId];
    }

    /// <summary>
    /// Returns null when the task has no such step.
    /// </summary>
    public static TutorialStep GetTutorialStep(int taskId, int step)
    {
        TutorialStep info;
        // The task must exist, because the outer indexer throws for an unknown task id; only the
        // step lookup is tolerant.
        TutorialStepDict[taskId].TryGetValue(step, out info);
        return info;
    }
}
