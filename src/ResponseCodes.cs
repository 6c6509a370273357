/// <summary>
/// The failures the social server reports.
/// </summary>
internal enum ResponseCodes
{
    CANCEL_FRIEND_FAILED,
    SET_PLATOON_MEMBER_STATUS_FAILED
}
