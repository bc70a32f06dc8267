/*
 * Handles the BGM and SE volume settings. Each Sound pairs a slider with the audio category named
 * after its type. Init loads saved volumes, defaulting to 1, and derives mute flags from them.
 * OnVolumeChange pushes slider values to the categories and updates the switch sprites, Mute
 * toggles a sound between 0 and its remembered volume, and closing the menu saves both volumes.
 */
using System;
using UnityEngine;

namespace UIInfo
{
    public class SettingInfo : BaseUIInfo
    {
        [Serializable]
        public class Sound
        {
            public enum Type { BGM, SE }
            public Type type;
            public UISprite switch_button;
            public UISlider slider;

            public float PrevVolume { get; set; }

            public float Volume
            {
                get { return slider.value; }
                set
                {
                    slider.value = value;
                    // The category name is the enum text, "BGM" or "SE", and it receives the
                    // slider's resulting value.
                    AudioController.GetCategory(type.ToString()).Volume = slider.value;
                }
            }

            public string IsSwitchActive
            {
                get { return switch_button.spriteName; }
                set { switch_button.spriteName = value; }
            }

            public bool IsSliderActive
            {
                get { return slider.enabled; }
                set { slider.enabled = value; }
            }
        }

        [SerializeField]
        private Sound bgm, se;

        private float prev_bgm, prev_se;
        private bool bgm_mute, se_mute;

        public override void Init()
        {
            bgm.Volume = PlayerPrefs.GetFloat("BGM", 1f);
            se.Volume = PlayerPrefs.GetFloat("SE", 1f);
            // A saved volume of 0 starts the sound muted.
            bgm_mute = bgm.Volume > 0f ? false : true;
            se_mute = se.Volume > 0f ? false : true;

            bgm.PrevVolume = se.Volume;
            se.PrevVolume = se.Volume;

            OnVolumeChange();
        }

        public void OnVolumeChange()
        {
            VolumeChange(bgm);
            VolumeChange(se);
        }

        private void VolumeChange(Sound sound)
        {
            // This only clears a mute flag, so a slider dragged to 0 leaves the flag false. The
            // next Mute call then stores 0 as PrevVolume and sets the flag.
            if (sound.Volume > 0f)
            {
                if (sound.type == Sound.Type.BGM)
                {
                    bgm_mute = false;
                }
                else if (sound.type == Sound.Type.SE)
                {
                    se_mute = false;
                }
            }

            AudioController.GetCategory(sound.type.ToString()).Volume = sound.Volume;
            // The switch sprite follows the actual volume, not the mute flag.
            sound.IsSwitchActive = sound.Volume <= 0f ? "音(オフ)" : "音(オン)";
        }

        public void OnBGMMute()
        {
            Mute(bgm);
        }

        public void OnSEMute()
        {
            Mute(se);
        }

        private void Mute(Sound sound)
        {
            bool islock = true;
            if (sound.type == Sound.Type.BGM)
            {
                // PrevVolume is captured only when going from unmuted to muted. For example, at
                // 0.6, muting stores 0.6 and sets the volume to 0, and pressing again restores
                // 0.6.
                if (!bgm_mute) sound.PrevVolume = sound.Volume;
                bgm_mute = !bgm_mute;
                islock = bgm_mute;
            }
            else if (sound.type == Sound.Type.SE)
            {
                if (!se_mute) sound.PrevVolume = sound.Volume;
                se_mute = !se_mute;
                islock = se_mute;
            }

            // Setting Volume moves the slider and the audio category together.
            sound.Volume = islock ? 0f : sound.PrevVolume;
            sound.IsSwitchActive = islock ? "音(オフ)" : "音(オン)";
        }

        public override void OnMenuClose()
        {
            Save();
            base.OnMenuClose();
        }

        private void Save()
        {
            // These are the same keys Init reads.
            PlayerPrefs.SetFloat("BGM", bgm.Volume);
            PlayerPrefs.SetFloat("SE", se.Volume);
        }
    }
}
