/// <summary>
/// The failures the social server reports.
/// </summary>
internal enum ResponseCodes
{
    CANCEL_FRIEND_FAILED,
    SET_PLATOON_MEMBER_STATUS_FAILED,
    GET_PLATOON_DATA_FAILED,
    GET_FRIEND_LIST_FAILED
}
