/// <summary>
/// Menu transitions; NONE is the only value.
/// </summary>
public enum MenuTransition
{
    NONE
}
