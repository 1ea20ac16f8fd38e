namespace Assets.Source.Base
{
    /// <summary>
    /// The player's controls as the cars and the weapons read them. Each kind of input sets them
    /// in updateInput, which InputManager calls every frame.
    /// </summary>
    public abstract class BaseInput
    {
        // on-screen steering buttons of the buttons-only layout
        public UIButton left, right;

        private float horizontal;
        private float vertical;
        private bool handbrake;
        private bool fire;
        private bool fireAlt;

        public void initButtons(UIButton _right, UIButton _left)
        {
            right = _right;
            left = _left;
        }

        public abstract void updateInput();

        public void setHorizontal(float _value)
        {
            horizontal = _value;
        }

        public float getHorizontal()
        {
            return horizontal;
        }

        public void setVertical(float _value)
        {
            vertical = _value;
        }

        public float getVertical()
        {
            return vertical;
        }

        public void setHandbrake(bool _value)
        {
            handbrake = _value;
        }

        public bool getHandbrake()
        {
            return handbrake;
        }

        public void setFire(bool _value)
        {
            fire = _value;
        }

        public bool getFire()
        {
            return fire;
        }

        public void setFireAlt(bool _value)
        {
            fireAlt = _value;
        }

        public bool getFireAlt()
        {
            return fireAlt;
        }
    }
}
