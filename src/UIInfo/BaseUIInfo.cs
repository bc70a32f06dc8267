/*
 * Base for menu panels that switch one GameObject on and off and may animate a logo; subclasses
 * can override Init, OnMenu and OnMenuClose.
 */
using UnityEngine;

namespace UIInfo {
    public class BaseUIInfo : MonoBehaviour {
        [SerializeField]
        protected GameObject obj;
        [SerializeField]
        UILabel logo_label;

        bool _logoplay;
        GameObject logoframe;

        public string Name {
            get { return obj.name; }
            set{ obj.name = value; }
        }

        public bool IsActive {
            set { obj.SetActive(value);}
            get { return obj.activeSelf; }
        }

        /// <summary>
        /// Empty when no logo label is assigned.
        /// </summary>
        public string LogoLabel{
            get{ return logo_label == null ? string.Empty : logo_label.text;}
        }

        /// <summary>
        /// The frame is the logo label's parent, found on first use. Only a true value while the
        /// frame's animation is idle shows it; false, or true while the animation is playing, stops
        /// the animation and hides the frame.
        /// </summary>
        public bool LogoAnimation{
            set{
                _logoplay = value; 

                if(logoframe == null){
                    logoframe = logo_label.transform.parent.gameObject;
                }

                if(!logoframe.animation.isPlaying && _logoplay){
                    logoframe.SetActive(true);
                }else{
                    logoframe.animation.Stop();
                    logoframe.SetActive(false);
                }
            }
            get{ return _logoplay; }
        }

        public virtual void Init(){
        }

        /// <summary>
        /// Toggles the panel and returns whether it is now open.
        /// </summary>
        public virtual bool OnMenu(){
            if(!IsActive){
                IsActive = true;
            }else{
                OnMenuClose();
            }

            return IsActive;
        }

        public virtual void OnMenuClose(){
            if(IsActive){
                IsActive = false;
            }
        }
    }
}
