/*
 * Pooled building title: root, text label, and children toggled together.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleInfoItem
{
    public Transform item;    
    public UILabel label;    
    public List<Transform> children;
}
