/*
 * Animates a loading slider toward a target progress. SetLoadSider sets the target and Update
 * advances the shown value by 0.5 per second. On reaching a target of 1 or more it notifies
 * LoadingManager and resets to zero, while StartLoading and ReSetSilder clear everything.
 */
using UnityEngine;

public class UILoading : MonoBehaviour {

    public UISlider loading_slider;

    private static UILoading sInstance;
    public static UILoading instance
    {
        get
        {
            if (sInstance == null)
            {
                // Before Start has run, the component is taken from UIReference's LoadingPanel.
                sInstance = UIReference.instance.LoadingPanel.GetComponent<UILoading>();
            }
            return sInstance;
        }
    }

    void Start()
    {
        sInstance = this;
    }

    private float m_curValue;
    private float m_desValue;
    void Update()
    {
        if (LoadFlag)
        {
            // Half the bar per second, so going from 0 to a target of 0.4 takes 0.8 seconds.
            m_curValue += Time.deltaTime * 0.5f;

            // A target at or below the current value snaps the bar to it on the next frame.
            if (m_curValue >= m_desValue)
            {
                LoadFlag = false;
                m_curValue = m_desValue;
                if (m_curValue >= 1.0f)
                    LoadAllOver();
            }

            SetSliderValue(m_curValue);
        }
    }

    private void SetSliderValue(float value)
    {
        loading_slider.sliderValue = value;
    }

    #region MyRegion

    private bool LoadFlag;
    private void LoadAllOver()
    {
        LoadingManager.instance.LoadSliderOver();

        m_desValue = 0;
        m_curValue = 0;
    }

    public void StartLoading()
    {
        m_desValue = 0f;
        m_curValue = 0f;

        SetSliderValue(0f);

        LoadFlag = false;
    }

    public void SetLoadSider(float sliderValue)
    {
        m_desValue = sliderValue;

        LoadFlag = true;
    }

    public void ReSetSilder()
    {
        m_desValue = 0f;
        m_curValue = 0f;

        SetSliderValue(0f);

        LoadFlag = false;
    }

    #endregion
}
