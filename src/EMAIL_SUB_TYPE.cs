/// <summary>
/// Kind of a friend's short message.
/// </summary>
public enum EMAIL_SUB_TYPE
{
    EMAIL_SUB_TYPE_FRIEND_ASK_FOR,
    EMAIL_SUB_TYPE_FRIEND_GIVE_ENERGY
}
