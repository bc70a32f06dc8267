/*
 * Downloads share text by posting com=0 to shareurl with an os=android query, in a coroutine
 * started by Init. Only on success does it store ShareText, show the android button and copy the
 * text into the input field. OnShare shares the screenshot already stored, while OnScreenShotShare
 * first captures a new one. Both then show the texture and open this panel through OnMenu.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UIInfo
{
    public class ShareInfo : BaseUIInfo
    {
        [Serializable]
        public class ShareButton
        {
            public GameObject android, ios;
        }

        public string ShareText { get; private set; }

        [SerializeField]
        private GameObject colliderbg;
        [SerializeField]
        private UITexture screenshot;
        [SerializeField]
        private ShareButton button;
        [SerializeField]
        private UIInput android_label;
        [SerializeField]
        private string shareurl = "http://share.example/fighter/twitter/str.php";

        public override void Init()
        {
            // Stays empty until a download succeeds.
            ShareText = string.Empty;
            StartCoroutine("ShareTextDL");
        }

        public void SetShareText()
        {
            android_label.value = ShareText;
        }

        private IEnumerator ShareTextDL()
        {
            var form = new WWWForm();
            form.AddField("com", 0);
            string texturl = PublicMethod.StringBuild(shareurl, "?os=android");

            using (var www = new WWW(texturl, form))
            {
                yield return www;

                try
                {
                    // On an error or exception, the coroutine logs and ends, so the lines after
                    // the using block are skipped and ShareText stays empty.
                    if (www.isDone && string.IsNullOrEmpty(www.error))
                    {
                        ShareText = www.text;
                    }
                    else
                    {
                        Debug.Log(www.error);
                        yield break;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                    yield break;
                }
            }

            // Reached only after a successful download, once the using block has disposed of the
            // request.
            button.android.SetActive(true);
            SetShareText();
        }

        public void OnShare()
        {
            Texture _screenshot = null;
            _screenshot = ScreenShot.LoadScreenShot();
            ShareOpne(_screenshot);
        }

        public void OnScreenShotShare()
        {
            Texture _screenshot = null;
            // The screenshot is loaded only inside the callback, after the capture coroutine has
            // finished.
            StartCoroutine(ScreenShot.ITakeScreenShot(() =>
            {
                _screenshot = ScreenShot.LoadScreenShot();
                ShareOpne(_screenshot);
            }));
        }

        private void ShareOpne(Texture _screenshot)
        {
            AudioController.Play("決定");

            screenshot.mainTexture = _screenshot;
            // Resizes the widget to the texture's own pixel size.
            screenshot.MakePixelPerfect();

            OnMenu();
        }
    }
}
