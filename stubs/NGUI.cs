// Small working replacement for NGUI's widgets, which can't be had here: a label's text, a
// slider's value kept within 0 to 1, and HUDText's texts that each show for their stay.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    float value;

    public float sliderValue
    {
        get { return value; }
        set { this.value = Math.Clamp(value, 0f, 1f); }
    }
}

public class HUDText : MonoBehaviour
{
    public class Entry
    {
        public string text;
        public float until;
    }

    public readonly List<Entry> shown = new List<Entry>();

    public void Add(object text, Color color, float stayDuration)
    {
        shown.Add(new Entry { text = text.ToString(), until = Time.time + stayDuration });
    }

    // A text goes once its stay has passed.
    void Update()
    {
        shown.RemoveAll(e => Time.time > e.until);
    }
}
