using UnityEngine;

namespace UserDialogMessage
{
    /// <summary>
    /// How a user dialog looks: its texts and sprites.
    /// </summary>
    public class UserDialogMessageUIParams
    {
        public Sprite acceptSprite;
        public Sprite mainSprite;
        public string accept;
        public string cancel;
        public string main;
        public bool isAccept;
        public TypeCancelButton TypeCancel;
    }
}
