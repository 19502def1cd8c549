/*
 * Holds one school record as plain mutable data: 42 private fields, each paired with a public
 * property whose getter returns the field and whose setter overwrites it. No conversion,
 * validation or defaults are applied, so an instance carries exactly what the caller assigns.
 * Dates are kept as strings. Two members, IsSucceed and Message, sit beside the school columns and
 * carry whatever outcome the caller puts there.
 */
using System.Data.SqlClient;
namespace Safe.Class.DataAccessLayer
{
/// <summary>
/// SchoolInfo檔 
/// </summary>
public class SchoolInfoEntity
{
    //建構函數
	public SchoolInfoEntity()
	{
	}

    /// <summary>
    /// The constructor sets nothing, so until assigned, _ID and the other int fields start at 0,
    /// the decimal fields at 0, the bool at false and every string field at null.
    /// </summary>
    private int _ID;
    private string _SchoolNo;
    private string _SchoolName;
    private string _Address;
    private string _License;
    private string _OrganizeCode;
    private string _EnterpriseCode;
    private string _SchoolMaster;
    private string _MasterTel;
    private string _MasterMobile;
    private string _JobCharge;
    private string _ChargeTel;
    private string _ChargeMobile;
    private string _Website;
    private string _Postcode;
    private string _Email;
    private string _Priovince;
    private string _ShoolType;
    private string _ShoolLevel;
    private string _EducationType;
    /// <summary>
    /// These staff counts are plain ints with no range rule, so negative values or totals that do
    /// not add up are stored without complaint.
    /// </summary>
    private int _TeacherTotal;
    private int _WorkerTotal;
    private int _HightitleTotal;
    private int _MidtitleTotal;
    private string _SchoolArea;
    /// <summary>
    /// LocalPer and OtherPer are independent decimals; nothing here requires them to stay in a
    /// range or to sum to any figure.
    /// </summary>
    private decimal _LocalPer;
    private decimal _OtherPer;
    private string _Distribute;
    private string _LifeManage;
    private string _Remark;
    private string _DataFrom;
    private string _ConfirmMethod;
    private string _Cooperation;
    private string _Evaluation;
    private string _JudgeIdea;
    private string _ConfirmCharger;
    /// <summary>
    /// ConfirmDt, FillformDt and LastEditDt hold dates as text, so their format and validity are
    /// whatever the caller stores; nothing here parses them.
    /// </summary>
    private string _ConfirmDt;
    private string _FillformDt;
    private string _LastEditBy;
    private string _LastEditDt;
    /// <summary>
    /// Nothing in this class sets IsSucceed or Message, so they read back false and null unless a
    /// caller assigns them.
    /// </summary>
    private bool _IsSucceed;
    private string _Message;
    /// <summary>
    /// Every property below is a bare pass-through to its field, so null or empty strings are
    /// accepted and returned unchanged.
    /// </summary>
    public int ID { get{return _ID;} set{_ID=value;} }
    public string SchoolNo { get{return _SchoolNo;} set{_SchoolNo=value;} }
    public string SchoolName { get{return _SchoolName;} set{_SchoolName=value;} }
    public string Address { get{return _Address;} set{_Address=value;} }
    public string License { get{return _License;} set{_License=value;} }
    public string OrganizeCode { get{return _OrganizeCode;} set{_OrganizeCode=value;} }
    public string EnterpriseCode { get{return _EnterpriseCode;} set{_EnterpriseCode=value;} }
    public string SchoolMaster { get{return _SchoolMaster;} set{_SchoolMaster=value;} }
    public string MasterTel { get{return _MasterTel;} set{_MasterTel=value;} }
    public string MasterMobile { get{return _MasterMobile;} set{_MasterMobile=value;} }
    public string JobCharge { get{return _JobCharge;} set{_JobCharge=value;} }
    public string ChargeTel { get{return _ChargeTel;} set{_ChargeTel=value;} }
    public string ChargeMobile { get{return _ChargeMobile;} set{_ChargeMobile=value;} }
    public string Website { get{return _Website;} set{_Website=value;} }
    public string Postcode { get{return _Postcode;} set{_Postcode=value;} }
    public string Email { get{return _Email;} set{_Email=value;} }
    /// <summary>
    /// Priovince, ShoolType and ShoolLevel are public member names as spelled; renaming them
    /// changes the type's public surface for every user of these properties.
    /// </summary>
    public string Priovince { get{return _Priovince;} set{_Priovince=value;} }
    public string ShoolType { get{return _ShoolType;} set{_ShoolType=value;} }
    public string ShoolLevel { get{return _ShoolLevel;} set{_ShoolLevel=value;} }
    public string EducationType { get{return _EducationType;} set{_EducationType=value;} }
    public int TeacherTotal { get{return _TeacherTotal;} set{_TeacherTotal=value;} }
    public int WorkerTotal { get{return _WorkerTotal;} set{_WorkerTotal=value;} }
    public int HightitleTotal { get{return _HightitleTotal;} set{_HightitleTotal=value;} }
    public int MidtitleTotal { get{return _MidtitleTotal;} set{_MidtitleTotal=value;} }
    public string SchoolArea { get{return _SchoolArea;} set{_SchoolArea=value;} }
    public decimal LocalPer { get{return _LocalPer;} set{_LocalPer=value;} }
    public decimal OtherPer { get{return _OtherPer;} set{_OtherPer=value;} }
    public string Distribute { get{return _Distribute;} set{_Distribute=value;} }
    public string LifeManage { get{return _LifeManage;} set{_LifeManage=value;} }
    public string Remark { get{return _Remark;} set{_Remark=value;} }
    public string DataFrom { get{return _DataFrom;} set{_DataFrom=value;} }
    public string ConfirmMethod { get{return _ConfirmMethod;} set{_ConfirmMethod=value;} }
    public string Cooperation { get{return _Cooperation;} set{_Cooperation=value;} }
    public string Evaluation { get{return _Evaluation;} set{_Evaluation=value;} }
    public string JudgeIdea { get{return _JudgeIdea;} set{_JudgeIdea=value;} }
    public string ConfirmCharger { get{return _ConfirmCharger;} set{_ConfirmCharger=value;} }
    public string ConfirmDt { get{return _ConfirmDt;} set{_ConfirmDt=value;} }
    public string FillformDt { get{return _FillformDt;} set{_FillformDt=value;} }
    public string LastEditBy { get{return _LastEditBy;} set{_LastEditBy=value;} }
    public string LastEditDt { get{return _LastEditDt;} set{_LastEditDt=value;} }
    public bool IsSucceed { get{return _IsSucceed;} set{_IsSucceed=value;} }
    public string Message { get{return _Message;} set{_Message=value;} }
 }  
}
