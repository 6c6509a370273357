/// <summary>
/// Enumerates error kinds for timeouts, corrupted data, server replies, room joining and
/// disconnection.
/// </summary>
enum ErrorCode
{ 
	TIME_OUT, 
	DATA_CORRUPTED, 
	MESSAGE_NOT_CORRECTLY_SETUP, 
	SERVER_DID_NOT_REPLY_CORRECTLY, 
	IMPOSSIBLE_TO_JOIN_ROOM, 
	SERVER_WAS_UNABLE_TO_REPLY, 
	CLIENT_HAS_BEEN_DISCONNECTED,
	SUCCESS_FUNCTION_FAILED,
	LENGTH_IS_THE_LAST_ONE 
}
