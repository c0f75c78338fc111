/// <summary>
/// Internal enum numbered zero to two, with _MAX three as the count.
/// </summary>
enum intype
	{
		_TXT,_ATLASS,_BALENCE,_MAX
	}
