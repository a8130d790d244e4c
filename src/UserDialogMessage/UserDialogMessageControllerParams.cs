using System;

namespace UserDialogMessage
{
    /// <summary>
    /// What a user dialog does on accept and cancel, and how it looks.
    /// </summary>
    public class UserDialogMessageControllerParams
    {
        public UserDialogMessageUIParams UIParams;
        public Action OnAccept;
        public Action OnCancel;
    }
}
