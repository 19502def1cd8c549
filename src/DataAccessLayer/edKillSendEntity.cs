/*
 * Carries one record's values through get/set properties, each backed by its own private field,
 * with no validation or side effects on assignment.
 */
namespace Safe.Class.DataAccessLayer{
public class edKillSendEntity
{
/// <summary>
/// Until assigned, ID reads as 0 and every string property reads as null, since the empty
/// constructor sets nothing.
/// </summary>
private int _ID;
private string _PONo;
private string _SendDepart;
private string _SendCharger;
private string _KillType;
private string _LastEditBy;
/// <summary>
/// Kept as text, not a date, so no format is enforced.
/// </summary>
private string _LastEditDt;
public edKillSendEntity()
{
}
public int ID
{
get { return _ID; }
set { _ID = value; }
}
public string PONo
{
get { return _PONo; }
set { _PONo = value; }
}
public string SendDepart
{
get { return _SendDepart; }
set { _SendDepart = value; }
}
public string SendCharger
{
get { return _SendCharger; }
set { _SendCharger = value; }
}
public string KillType
{
get { return _KillType; }
set { _KillType = value; }
}
public string LastEditBy
{
get { return _LastEditBy; }
set { _LastEditBy = value; }
}
public string LastEditDt
{
get { return _LastEditDt; }
set { _LastEditDt = value; }
}
}
}
