/*
 * Base class of the guide steps, holding a StepType and a nullable duration that starts at 2.0.
 * Subclasses set the type in their constructors and may change or clear the duration; TipsStep
 * sets it to null.
 */
namespace NewBieGuide
{
    using UnityEngine.Events;
    public class Step
    {
        protected StepType type;
        private float? duration = 2.0f;
        public Step()
        {
        }
        public StepType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        public float? Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }
    }
}
