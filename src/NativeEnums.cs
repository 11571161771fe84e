/// <summary>
/// Declares plain integer enums with no logic of their own. Every member has an explicit value, so
/// an int cast to one of these types maps to a fixed member. Similar types number their members
/// differently: GLOBAL is 1 in GK_CollectionType but 0 in GPCollectionType, while GK_TimeSpan and
/// GPBoardTimeSpan agree. A default or zeroed field takes the member valued 0, and that member
/// differs from type to type, as traced below.
/// </summary>
public enum AN_Bool
{
	/// <summary>
	/// Yes is 0, so an unset AN_Bool field reads as Yes.
	/// </summary>
	Yes = 0,
	No = 1
}

public enum AN_CameraCaptureType
{
	Thumbnail = 0,
	FullSizePhoto = 1
}

public enum AN_InAppType
{
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}

public enum AN_LicenseRequestResult
{
	RESULT_LICENSED = 0,
	RESULT_RETRY = 1,
	RESULT_NOT_LICENSED = 2,
	ERROR_CHECK_IN_PROGRESS = 3,
	ERROR_INVALID_PACKAGE_NAME = 4,
	ERROR_INVALID_PUBLIC_KEY = 5,
	ERROR_MISSING_PERMISSION = 6,
	ERROR_NON_MATCHING_UID = 7,
	ERROR_NOT_MARKET_MANAGED = 8,
	ERROR_UNKNOWN = 9
}

public enum AN_PermissionState
{
	PERMISSION_GRANTED = 0,
	/// <summary>
	/// Denied is -1, so a zeroed AN_PermissionState field reads as granted.
	/// </summary>
	PERMISSION_DENIED = -1
}

public enum AN_PlusBtnAnnotation
{
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}

public enum AN_PlusBtnSize
{
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
}

public enum AN_PushNotificationService
{
	Google = 0,
	OneSignal = 1,
	Parse = 2
}

public enum AN_SoomlaEventType
{
	/// <summary>
	/// No member here is 0, so default(AN_SoomlaEventType) is an unnamed value that matches none of
	/// these names in a switch.
	/// </summary>
	SOOMLA_EVENT_STARTED = 1,
	SOOMLA_EVENT_FINISHED = 2,
	SOOMLA_EVENT_CNACELED = 3,
	SOOMLA_EVENT_FAILED = 4
}

public enum AN_SoomlaSocialProvider
{
	/// <summary>
	/// This enum also starts at 1, so its default likewise has no name.
	/// </summary>
	FACEBOOK = 1,
	TWITTER = 2,
	GOOGLE = 3,
	INSTAGRAM = 4
}

public enum AdroidActivityResultCodes
{
	/// <summary>
	/// RESULT_OK is -1 and RESULT_CANCELED is 0, so a zeroed value reads as cancelled;
	/// GP_GamesActivityResultCodes repeats these three values.
	/// </summary>
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}

public enum AndroidCameraImageFormat
{
	JPG = 0,
	PNG = 1
}

public enum AndroidDialogResult
{
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5
}

public enum AndroidMonth
{
	JANUARY = 0,
	FEBRUARY = 1,
	MARCH = 2,
	APRIL = 3,
	MAY = 4,
	JUNE = 5,
	JULY = 6,
	AUGUST = 7,
	SEPTEMBER = 8,
	OCTOBER = 9,
	NOVEMBER = 10,
	DECEMBER = 11
}

public enum GADBannerSize
{
	/// <summary>
	/// Starts at 1 with no zero member, and GPGameRequestType does the same.
	/// </summary>
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}

public enum GADInAppResolution
{
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
}

public enum GK_CollectionType
{
	GLOBAL = 1,
	/// <summary>
	/// FRIENDS is 0, so it is the default here even though it is listed second.
	/// </summary>
	FRIENDS = 0
}

public enum GK_InviteRecipientResponse
{
	Accepted = 0,
	Declined = 1,
	Failed = 2,
	Incompatible = 3,
	UnableToConnect = 4,
	NoAnswer = 5
}

public enum GK_MatchSendDataMode
{
	RELIABLE = 0,
	UNRELIABLE = 1
}

public enum GK_MatchType
{
	TurnBased = 0,
	RealTime = 1
}

public enum GK_PhotoSize
{
	GKPhotoSizeSmall = 0,
	GKPhotoSizeNormal = 1
}

public enum GK_PlayerConnectionState
{
	Unknown = 0,
	Connected = 1,
	Disconnected = 2
}

public enum GK_TimeSpan
{
	/// <summary>
	/// Listed from largest to smallest, so TODAY at 0 is the default.
	/// </summary>
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum GK_TurnBasedMatchOutcome
{
	None = 0,
	Quit = 1,
	Won = 2,
	Lost = 3,
	Tied = 4,
	TimeExpired = 5,
	First = 6,
	Second = 7,
	Third = 8,
	Fourth = 9
}

public enum GK_TurnBasedMatchStatus
{
	Unknown = 0,
	Open = 1,
	Ended = 2,
	Matching = 3
}

public enum GK_TurnBasedParticipantStatus
{
	Unknown = 0,
	Invited = 1,
	Declined = 2,
	Matching = 3,
	Active = 4,
	Done = 5
}

public enum GPAchievementState
{
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}

public enum GPAchievementType
{
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}

public enum GPBoardTimeSpan
{
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum GPCollectionType
{
	GLOBAL = 0,
	FRIENDS = 1
}

public enum GPConnectionState
{
	STATE_UNCONFIGURED = 0,
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3
}

public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}

public enum GPLogLevel
{
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3
}

public enum GP_AppStateStatusCodes
{
	STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
	STATUS_DEVELOPER_ERROR = 7,
	/// <summary>
	/// Values skip from 7 to 14 and from 15 to 2000, so the member count does not give the highest
	/// value.
	/// </summary>
	STATUS_INTERRUPTED = 14,
	STATUS_TIMEOUT = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}

public enum GP_GamesActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008
}
