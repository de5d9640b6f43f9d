// 替身: DragonBones 的 Unity 运行时 (骨骼动画)。
// 只有脚本用到的: UnityArmatureComponent.animation.Play(动画名, 次数)。不画任何东西, 只记下播放了什么并打日志。
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        private Animation _animation;

        public Animation animation
        {
            get
            {
                if (_animation == null)
                {
                    _animation = new Animation(this);
                }
                return _animation;
            }
        }
    }

    public class Animation
    {
        private UnityArmatureComponent armature;

        //最后播放的动画, 以及播放过的全部
        public string lastAnimationName;
        public List<string> playedList = new List<string>();

        public Animation(UnityArmatureComponent armature)
        {
            this.armature = armature;
        }

        /// <summary>
        /// Unlike DragonBones, which starts the animation on the armature and returns an
        /// AnimationState, this stub only records the name and logs it.
        /// </summary>
        public void Play(string animationName, int playTimes = -1)
        {
            lastAnimationName = animationName;
            playedList.Add(animationName);
            Debug.Log("DragonBones " + armature.name + " 播放 " + animationName + " x" + playTimes);
        }
    }
}
