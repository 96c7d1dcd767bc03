/// <summary>
/// Parameterless and single-value callback types used by pages and popups, plus enums for integer
/// flags read from server replies.
/// </summary>
public delegate void Void_Delegate();
public delegate void IntValue_Delegate(int value);
public delegate void StrValue_Delegate(string value);
public delegate void Confirm_Delegate();
public delegate void Cancel_Delegate();

// 서버 응답의 isDiffTable / errflag 값.
public enum PHP_DIFF_TABLE
{
	NOT_DIFF_TABLE = 0,
	DIFF_TABLE = 1,
}

public enum PHP_UPDATE_STATUS
{
	NONE = 0,
	CLIENT_UPDATE = 1,
}
