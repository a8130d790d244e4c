/// <summary>
/// Look of the cancel button of a user dialog.
/// </summary>
public enum TypeCancelButton
{
    Red
}
