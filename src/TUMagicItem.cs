/*
 * One pooled training label's root, slider, time text, icon, children.
 */
using System.Collections.Generic;
using UnityEngine;

public class TUMagicItem
{
    public Transform item;
    public UISlider slider;
    public UILabel time;
    public UISprite icon;

    public List<Transform> children;
}
