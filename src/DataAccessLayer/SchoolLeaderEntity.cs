/*
 * Serializable data holder for one school leader record, with an identifier, name, duty, identity
 * card number, school link, phone and last-edit details. Each public property reads and writes
 * only its own private backing field. Values pass through unchanged, with no validation or
 * conversion, so callers must check input themselves.
 */
using System;
namespace Safe.Class.DataAccessLayer
{
    /// <summary>
    /// SchoolLeader:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class SchoolLeaderEntity
    {
        /// <summary>
        /// A new instance has zero for the int fields and null for every string field until the
        /// properties are set.
        /// </summary>
        public SchoolLeaderEntity()
        { }
        #region Model
        private int _ID;
        private string _Leadername;
        private string _Duty;
        /// <summary>
        /// The card number is kept as a string, so leading zeros and letters stay exactly as they
        /// were given.
        /// </summary>
        private string _IdCard;
        /// <summary>
        /// Links the leader to a school by its numeric ID; an unset value reads as 0.
        /// </summary>
        private int _SchoolID;
        private string _Tel;
        private string _LastEditBy;
        /// <summary>
        /// The edit time is held as text, not as a DateTime, so no format is enforced and callers
        /// must agree on one.
        /// </summary>
        private string _LastEditDt;
        /// <summary>
        /// 主键
        /// </summary>
        public int ID
        {
            set { _ID = value; }
            get { return _ID; }
        }
        /// <summary>
        /// 领导名称
        /// </summary>
        public string Leadername
        {
            set { _Leadername = value; }
            get { return _Leadername; }
        }
        /// <summary>
        /// 职务
        /// </summary>
        public string Duty
        {
            set { _Duty = value; }
            get { return _Duty; }
        }
        /// <summary>
        /// 章件号码
        /// </summary>
        public string IdCard
        {
            set { _IdCard = value; }
            get { return _IdCard; }
        }
        /// <summary>
        /// 学校ID
        /// </summary>
        public int SchoolID
        {
            set { _SchoolID = value; }
            get { return _SchoolID; }
        }
        /// <summary>
        /// 电话
        /// </summary>
        public string Tel
        {
            set { _Tel = value; }
            get { return _Tel; }
        }
        /// <summary>
        /// 最后修改人(记录人)
        /// </summary>
        public string LastEditBy
        {
            set { _LastEditBy = value; }
            get { return _LastEditBy; }
        }
        /// <summary>
        /// 最后修改时间(记录时间)
        /// </summary>
        public string LastEditDt
        {
            set { _LastEditDt = value; }
            get { return _LastEditDt; }
        }
        #endregion Model


    }
}
