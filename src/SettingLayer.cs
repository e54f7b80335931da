/*
 * Shows two on/off settings, sound and shake, each drawn from a row holding on and off buttons, on
 * and off images, and a switch button. Awake registers the panel-open event, then loads both flags
 * from PlayerPrefs before wiring each row. Any click changes the flag, redraws and rewires the row
 * through InitSettingOption, and applies the change through OnOptionChanged; only sound has an
 * effect here, passed to the audio helper. The flags live only in the two fields until SaveOption
 * writes them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingLayer : LobbyEventUI
{
    private bool m_sound = false;
    private bool m_shake = false;

    void Start()
    {

    }
    

    void Update()
    {

    }

    private void Awake()
    {
        ListenEvent(EventName.SHOW_SETTING_PANEL, obj =>
        {
            gameObject.SetActive(true);
        });

        Init();
    }

    private void Init()
    {
        ReadSavedOption();

        var soundTransform = transform.Find("Root/Sound");
        InitSettingOption(soundTransform, Option.Sound);

        var shakeTransform = transform.Find("Root/Shake");
        InitSettingOption(shakeTransform, Option.Shake);
    }

    private void InitSettingOption(Transform root, Option option)
    {
        // Reads the flag of the row being drawn. With the flag on, Button_on and Image_off are
        // visible; with it off, Button_off and Image_on are visible.
        bool isOn = false;
        switch (option)
        {
            case Option.Sound:
                {
                    isOn = m_sound;
                    break;
                }
            case Option.Shake:
                {
                    isOn = m_shake;
                    break;
                }
        }

        var onButton = root.Find("Button_on").GetComponent<Button>();
        onButton.onClick.RemoveAllListeners();

        var offButton = root.Find("Button_off").GetComponent<Button>();
        offButton.onClick.RemoveAllListeners();

        var onImage = root.Find("Image_on");
        var offImage = root.Find("Image_off");

        var switcher = root.Find("Image").GetComponent<Button>();

        onButton.gameObject.SetActive(isOn);
        offButton.gameObject.SetActive(!isOn);
        onImage.gameObject.SetActive(!isOn);
        offImage.gameObject.SetActive(isOn);

        onButton.onClick.RemoveAllListeners();
        // The visible Button_on turns the option off, the visible Button_off turns it on, and the
        // switch flips it. Each handler then calls this method again, whose RemoveAllListeners
        // calls keep one listener per button instead of stacking a new one on every click.
        onButton.onClick.AddListener(() =>
        {
            switch (option)
            {
                case Option.Sound:
                    {
                        m_sound = false;
                        break;
                    }
                case Option.Shake:
                    {
                        m_shake = false;
                        break;
                    }
            }

            InitSettingOption(root, option);
            OnOptionChanged(option);
        });

        offButton.onClick.RemoveAllListeners();
        offButton.onClick.AddListener(() =>
        {
            switch (option)
            {
                case Option.Sound:
                    {
                        m_sound = true;
                        break;
                    }
                case Option.Shake:
                    {
                        m_shake = true;
                        break;
                    }
            }

            InitSettingOption(root, option);
            OnOptionChanged(option);
        });

        switcher.onClick.RemoveAllListeners();
        switcher.onClick.AddListener(() =>
        {
            switch (option)
            {
                case Option.Sound:
                    {
                        m_sound = !m_sound;
                        break;
                    }
                case Option.Shake:
                    {
                        m_shake = !m_shake;
                        break;
                    }
            }

            InitSettingOption(root, option);
            OnOptionChanged(option);
        });
    }

    private void OnOptionChanged(Option option)
    {
        switch (option)
        {
            case Option.Sound:
                {
                    EffectAudio.AudioOnOffChange(m_sound);
                    break;
                }
            case Option.Shake:
                {

                    break;
                }
        }
    }

    private void ReadSavedOption()
    {
        // Any stored value above zero reads as on, and a missing key defaults to 1, so both
        // settings start on when nothing has been saved.
        m_sound = PlayerPrefs.GetInt("setting_sound", 1) > 0;
        m_shake = PlayerPrefs.GetInt("setting_shake", 1) > 0;
    }

    public void SaveOption()
    {
        // Stored as 1 or 0, the form ReadSavedOption reads back.
        PlayerPrefs.SetInt("setting_sound", m_sound ? 1 : 0);
        PlayerPrefs.SetInt("setting_shake", m_shake ? 1 : 0);
    }

    private enum Option
    {
        Sound,
        Shake
    }
}
