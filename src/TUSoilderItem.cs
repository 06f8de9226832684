/*
 * Same label pieces as the magic item, pooled in their own queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class TUSoilderItem
{
    public Transform item;    
    public UISlider slider;
    public UILabel time;
    public UISprite icon;

    public List<Transform> children;
}
