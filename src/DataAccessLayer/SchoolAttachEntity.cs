/*
 * Carries one record's values through get/set properties, each reading and writing its own private
 * field with no checks, so any value, null included, is kept as given.
 */
namespace Safe.Class.DataAccessLayer{
public class SchoolAttachEntity
{
private int _ID;
private int _SchoolID;
private string _AttachType;
private string _AttachPath;
private string _LastEditBy;
/// <summary>
/// The edit time is held as a string, so its format is whatever the caller supplies.
/// </summary>
private string _LastEditDt;
public SchoolAttachEntity()
{
}
public int ID
{
get { return _ID; }
set { _ID = value; }
}
public int SchoolID
{
get { return _SchoolID; }
set { _SchoolID = value; }
}
public string AttachType
{
get { return _AttachType; }
set { _AttachType = value; }
}
public string AttachPath
{
get { return _AttachPath; }
set { _AttachPath = value; }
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
