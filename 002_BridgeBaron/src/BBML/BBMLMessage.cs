/*
 * Holds a message's text, title, colour and button labels together with an active flag, and Copy
 * builds a new instance carrying the same values.
 */
namespace BridgeBaron.BBML
{
    public class BBMLMessage
    {
        private string _message;
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        private string _title;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _color;

        public string Color
        {
            get { return _color; }
            set { _color = value; }
        }

        private string _button;

        public string Button
        {
            get { return _button; }
            set { _button = value; }
        }

        private string _cancelbutton;

        public string CancelButton
        {
            get { return _cancelbutton; }
            set { _cancelbutton = value; }
        }

        private bool _isactive;

        public bool IsActive
        {
            get { return _isactive; }
            set { _isactive = value; }
        }

        /// <summary>
        /// Text fields start as empty strings but Button and CancelButton start as null, so code
        /// testing for a button must check for null, not for empty; IsActive starts true.
        /// </summary>
        public BBMLMessage()
        {
            Message = "";
            Title = "";
            Color = "";
            Button = null;
            CancelButton = null;
            IsActive = true;
        }

        /// <summary>
        /// Builds a fresh instance through the constructor and then overwrites every field, so the
        /// constructor's defaults never survive: a null Title on the source gives a null Title on
        /// the copy. Strings are assigned by reference, which is enough because .NET strings are
        /// immutable.
        /// </summary>
        public BBMLMessage Copy()
        {
            BBMLMessage tmp = new BBMLMessage();
            if (Message != null)
                tmp.Message = Message;
            else tmp.Message = null;
            if (Title != null)
                tmp.Title = Title;
            else tmp.Title = null;
            if (Color != null)
                tmp.Color = Color;
            else tmp.Color = null;
            if (Button != null)
                tmp.Button = Button;
            else tmp.Button = null;
            if (CancelButton != null)
                tmp.CancelButton = CancelButton;
            else tmp.CancelButton = null;
            tmp.IsActive = IsActive;

            return tmp;
        }
    }
}
