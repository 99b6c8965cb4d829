/*
 * Copies one reply's fixed set of named fields out of an IT2UnPacker into typed properties, so
 * callers read plain ints, strings and chars instead of the unpacker. Parser is the only method
 * with logic: it resolves each field name through StringTable.Get, calls the getter that matches
 * the property's type, and stores the result through the property setter. Nothing is shared
 * between instances, and nothing is computed; each property simply holds what the last Parser call
 * read. Parser has to run before the properties carry reply data, and it never branches on the
 * error fields it reads.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Implements IApiRsp, so code holding only the interface can hand an unpacker to Parser and
    /// later cast to this type to read the fields; the class adds no validation or conversion of
    /// its own.
    /// </summary>
    public class Rsp331150 : IApiRsp
    {
        /// <summary>
        /// Backs RequestID, the one property Parser never writes, so its value comes only from
        /// whoever sets RequestID and survives any number of Parser calls.
        /// </summary>
        private int _requestId;
        /// <summary>
        /// Filled by Parser like every other field; no code here compares it with zero or stops
        /// parsing when it is set, so a caller must check ErrorNo itself before trusting the other
        /// properties.
        /// </summary>
        private int _errorNo;
        private string _errorInfo;
        private int _branchNo;
        private string _clientName;
        /// <summary>
        /// Single-character fields start as '\0' in a new instance but are set from GetChar with a
        /// space as the second argument, so '\0' means Parser has not run, while ' ' is a value
        /// Parser stored.
        /// </summary>
        private char _clientStatus;
        private string _fundCard;
        private char _idKind;
        private string _idNo;
        private string _idAddress;
        private string _mobiletelephone;
        private string _fax;
        private string _zipcode;
        private string _eMail;
        /// <summary>
        /// Kept as an int rather than a DateTime, like the other date-named fields below; Parser
        /// stores the number exactly as GetInt returns it and applies no format or range check.
        /// </summary>
        private int _openDate;
        private string _nationality;
        private string _address;
        private string _mailName;
        private string _riskInfo;
        private string _accountData;
        private char _organProp;
        private string _organName;
        private int _clientGroup;
        private string _groupName;
        private string _fullName;
        private string _riskName;
        private string _accountDataName;
        private string _phonecode;
        private string _clientId;
        private string _fundAccount;
        private string _clientRights;
        private char _foreignFlag;
        private int _corpClientGroup;
        private int _corpRiskLevel;
        private int _corpBeginDate;
        private int _corpEndDate;
        private int _amlRiskLevel;
        private int _paperScore;
        private char _clientGender;
        private string _enEntrustWay;
        private string _investAdvice;
        private int _idBegindate;
        private int _idEnddate;
        private char _profitFlag;
        private string _enContactType;
        private string _controlPerson;
        private string _secRelationName;
        private string _secRelationPhone;
        private char _socialralType;
        private string _contactName;
        private string _mobileTel;
        private char _relationIdKind;
        private string _relationIdNo;
        private string _contactTel;
        private char _instreprIdKind;
        private string _instreprIdNo;
        private string _instreprTel;
        private string _instreprName;
        private char _degreeCode;
        private string _cityNo;
        private string _nationId;
        private string _professionCode;
        private string _businessLicence;
        private string _industryRange;
        private string _industryType;
        private char _corpRiskType;
        private char _corpRiskComfirm;
        private string _companyName;
        private string _relationTel;
        private string _officeTel;
        private string _msnId;
        private string _officezip;
        private string _benefitPerson;

        /// <summary>
        /// Every property is a plain get/set over its backing field with no checks, so any code can
        /// overwrite a parsed value, and a later Parser call overwrites it again.
        /// </summary>
        public int RequestID { get => _requestId; set => _requestId = value; }
        public int ErrorNo { get => _errorNo; set => _errorNo = value; }
        public string ErrorInfo { get => _errorInfo; set => _errorInfo = value; }
        public int BranchNo { get => _branchNo; set => _branchNo = value; }
        public string ClientName { get => _clientName; set => _clientName = value; }
        public char ClientStatus { get => _clientStatus; set => _clientStatus = value; }
        public string FundCard { get => _fundCard; set => _fundCard = value; }
        public char IdKind { get => _idKind; set => _idKind = value; }
        public string IdNo { get => _idNo; set => _idNo = value; }
        public string IdAddress { get => _idAddress; set => _idAddress = value; }
        public string Mobiletelephone { get => _mobiletelephone; set => _mobiletelephone = value; }
        public string Fax { get => _fax; set => _fax = value; }
        public string Zipcode { get => _zipcode; set => _zipcode = value; }
        public string EMail { get => _eMail; set => _eMail = value; }
        public int OpenDate { get => _openDate; set => _openDate = value; }
        public string Nationality { get => _nationality; set => _nationality = value; }
        public string Address { get => _address; set => _address = value; }
        public string MailName { get => _mailName; set => _mailName = value; }
        public string RiskInfo { get => _riskInfo; set => _riskInfo = value; }
        public string AccountData { get => _accountData; set => _accountData = value; }
        public char OrganProp { get => _organProp; set => _organProp = value; }
        public string OrganName { get => _organName; set => _organName = value; }
        public int ClientGroup { get => _clientGroup; set => _clientGroup = value; }
        public string GroupName { get => _groupName; set => _groupName = value; }
        public string FullName { get => _fullName; set => _fullName = value; }
        public string RiskName { get => _riskName; set => _riskName = value; }
        public string AccountDataName { get => _accountDataName; set => _accountDataName = value; }
        public string Phonecode { get => _phonecode; set => _phonecode = value; }
        public string ClientId { get => _clientId; set => _clientId = value; }
        public string FundAccount { get => _fundAccount; set => _fundAccount = value; }
        public string ClientRights { get => _clientRights; set => _clientRights = value; }
        public char ForeignFlag { get => _foreignFlag; set => _foreignFlag = value; }
        public int CorpClientGroup { get => _corpClientGroup; set => _corpClientGroup = value; }
        public int CorpRiskLevel { get => _corpRiskLevel; set => _corpRiskLevel = value; }
        public int CorpBeginDate { get => _corpBeginDate; set => _corpBeginDate = value; }
        public int CorpEndDate { get => _corpEndDate; set => _corpEndDate = value; }
        public int AmlRiskLevel { get => _amlRiskLevel; set => _amlRiskLevel = value; }
        public int PaperScore { get => _paperScore; set => _paperScore = value; }
        public char ClientGender { get => _clientGender; set => _clientGender = value; }
        public string EnEntrustWay { get => _enEntrustWay; set => _enEntrustWay = value; }
        public string InvestAdvice { get => _investAdvice; set => _investAdvice = value; }
        public int IdBegindate { get => _idBegindate; set => _idBegindate = value; }
        public int IdEnddate { get => _idEnddate; set => _idEnddate = value; }
        public char ProfitFlag { get => _profitFlag; set => _profitFlag = value; }
        public string EnContactType { get => _enContactType; set => _enContactType = value; }
        public string ControlPerson { get => _controlPerson; set => _controlPerson = value; }
        public string SecRelationName { get => _secRelationName; set => _secRelationName = value; }
        public string SecRelationPhone { get => _secRelationPhone; set => _secRelationPhone = value; }
        public char SocialralType { get => _socialralType; set => _socialralType = value; }
        public string ContactName { get => _contactName; set => _contactName = value; }
        public string MobileTel { get => _mobileTel; set => _mobileTel = value; }
        public char RelationIdKind { get => _relationIdKind; set => _relationIdKind = value; }
        public string RelationIdNo { get => _relationIdNo; set => _relationIdNo = value; }
        public string ContactTel { get => _contactTel; set => _contactTel = value; }
        public char InstreprIdKind { get => _instreprIdKind; set => _instreprIdKind = value; }
        public string InstreprIdNo { get => _instreprIdNo; set => _instreprIdNo = value; }
        public string InstreprTel { get => _instreprTel; set => _instreprTel = value; }
        public string InstreprName { get => _instreprName; set => _instreprName = value; }
        public char DegreeCode { get => _degreeCode; set => _degreeCode = value; }
        public string CityNo { get => _cityNo; set => _cityNo = value; }
        public string NationId { get => _nationId; set => _nationId = value; }
        public string ProfessionCode { get => _professionCode; set => _professionCode = value; }
        public string BusinessLicence { get => _businessLicence; set => _businessLicence = value; }
        public string IndustryRange { get => _industryRange; set => _industryRange = value; }
        public string IndustryType { get => _industryType; set => _industryType = value; }
        public char CorpRiskType { get => _corpRiskType; set => _corpRiskType = value; }
        public char CorpRiskComfirm { get => _corpRiskComfirm; set => _corpRiskComfirm = value; }
        public string CompanyName { get => _companyName; set => _companyName = value; }
        public string RelationTel { get => _relationTel; set => _relationTel = value; }
        public string OfficeTel { get => _officeTel; set => _officeTel = value; }
        public string MsnId { get => _msnId; set => _msnId = value; }
        public string Officezip { get => _officezip; set => _officezip = value; }
        public string BenefitPerson { get => _benefitPerson; set => _benefitPerson = value; }

        /// <summary>
        /// NoInlining makes the JIT keep Parser as its own call frame instead of folding its body
        /// into the caller, so it appears by name in stack traces and profiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each getter takes a field name from StringTable.Get and a second argument whose type
            // matches the getter: 0 for GetInt, "" for GetStr and ' ' for GetChar. The same index
            // always yields the same name, so changing an index changes which reply field feeds
            // the property.
            ErrorNo = unPacker.GetInt(StringTable.Get(832), 0);
            ErrorInfo = unPacker.GetStr(StringTable.Get(852), "");
            // Assignments run strictly top to bottom through the property setters, and none
            // depends on another, so a field can be added or removed without affecting the rest;
            // the order matters only if an exception from the unpacker stops the sequence partway.
            BranchNo = unPacker.GetInt(StringTable.Get(906), 0);
            ClientName = unPacker.GetStr(StringTable.Get(8182), "");
            // ClientStatus is the first char field read; like each GetChar call here it uses ' '
            // as the second argument, matching the pattern described at the backing fields.
            ClientStatus = unPacker.GetChar(StringTable.Get(8782), ' ');
            FundCard = unPacker.GetStr(StringTable.Get(8812), "");
            IdKind = unPacker.GetChar(StringTable.Get(8834), ' ');
            IdNo = unPacker.GetStr(StringTable.Get(8852), "");
            IdAddress = unPacker.GetStr(StringTable.Get(8866), "");
            Mobiletelephone = unPacker.GetStr(StringTable.Get(8890), "");
            Fax = unPacker.GetStr(StringTable.Get(8924), "");
            Zipcode = unPacker.GetStr(StringTable.Get(8934), "");
            EMail = unPacker.GetStr(StringTable.Get(8952), "");
            // OpenDate uses GetInt, so whatever the reply carries ends up as a plain int; no
            // conversion to a date type happens here or anywhere in this class.
            OpenDate = unPacker.GetInt(StringTable.Get(8968), 0);
            Nationality = unPacker.GetStr(StringTable.Get(8990), "");
            Address = unPacker.GetStr(StringTable.Get(9016), "");
            MailName = unPacker.GetStr(StringTable.Get(9034), "");
            RiskInfo = unPacker.GetStr(StringTable.Get(9056), "");
            AccountData = unPacker.GetStr(StringTable.Get(9078), "");
            // Not every key index grows with its position: OrganProp uses 3308 between 9078 and
            // 9106, so the indices cannot be assumed to follow field order when adding a new one.
            OrganProp = unPacker.GetChar(StringTable.Get(3308), ' ');
            OrganName = unPacker.GetStr(StringTable.Get(9106), "");
            ClientGroup = unPacker.GetInt(StringTable.Get(9130), 0);
            GroupName = unPacker.GetStr(StringTable.Get(9158), "");
            FullName = unPacker.GetStr(StringTable.Get(9182), "");
            RiskName = unPacker.GetStr(StringTable.Get(9204), "");
            AccountDataName = unPacker.GetStr(StringTable.Get(9226), "");
            Phonecode = unPacker.GetStr(StringTable.Get(9264), "");
            ClientId = unPacker.GetStr(StringTable.Get(9286), "");
            // FundAccount is stored as a string through GetStr, so values that look numeric keep
            // any leading zeros and are never parsed into a number here.
            FundAccount = unPacker.GetStr(StringTable.Get(928), "");
            ClientRights = unPacker.GetStr(StringTable.Get(8372), "");
            ForeignFlag = unPacker.GetChar(StringTable.Get(8686), ' ');
            CorpClientGroup = unPacker.GetInt(StringTable.Get(8208), 0);
            CorpRiskLevel = unPacker.GetInt(StringTable.Get(8246), 0);
            // CorpBeginDate uses index 9308 but CorpEndDate uses 8280, so the begin/end pair does
            // not share neighbouring indices; each key must be checked on its own when editing.
            CorpBeginDate = unPacker.GetInt(StringTable.Get(9308), 0);
            CorpEndDate = unPacker.GetInt(StringTable.Get(8280), 0);
            AmlRiskLevel = unPacker.GetInt(StringTable.Get(9342), 0);
            PaperScore = unPacker.GetInt(StringTable.Get(9374), 0);
            // ClientGender and the following ProfitFlag read one character each; a reply value
            // longer than one character is reduced to a char by GetChar, not by this code.
            ClientGender = unPacker.GetChar(StringTable.Get(9400), ' ');
            EnEntrustWay = unPacker.GetStr(StringTable.Get(5208), "");
            InvestAdvice = unPacker.GetStr(StringTable.Get(9430), "");
            IdBegindate = unPacker.GetInt(StringTable.Get(9460), 0);
            IdEnddate = unPacker.GetInt(StringTable.Get(9488), 0);
            ProfitFlag = unPacker.GetChar(StringTable.Get(9512), ' ');
            EnContactType = unPacker.GetStr(StringTable.Get(9538), "");
            ControlPerson = unPacker.GetStr(StringTable.Get(9572), "");
            SecRelationName = unPacker.GetStr(StringTable.Get(9604), "");
            SecRelationPhone = unPacker.GetStr(StringTable.Get(9642), "");
            // From here the fields carry contact and representative details; each person-related
            // pair such as RelationIdKind and RelationIdNo is read as a separate char and string,
            // with no check that both are present together.
            SocialralType = unPacker.GetChar(StringTable.Get(9682), ' ');
            ContactName = unPacker.GetStr(StringTable.Get(9714), "");
            MobileTel = unPacker.GetStr(StringTable.Get(9742), "");
            RelationIdKind = unPacker.GetChar(StringTable.Get(9766), ' ');
            RelationIdNo = unPacker.GetStr(StringTable.Get(9802), "");
            ContactTel = unPacker.GetStr(StringTable.Get(9834), "");
            InstreprIdKind = unPacker.GetChar(StringTable.Get(9860), ' ');
            InstreprIdNo = unPacker.GetStr(StringTable.Get(9896), "");
            InstreprTel = unPacker.GetStr(StringTable.Get(9928), "");
            InstreprName = unPacker.GetStr(StringTable.Get(9956), "");
            DegreeCode = unPacker.GetChar(StringTable.Get(9986), ' ');
            // The string fields from CityNo to IndustryType are stored without trimming or
            // validation, so their length and content are exactly what GetStr returns for each
            // key.
            CityNo = unPacker.GetStr(StringTable.Get(10012), "");
            NationId = unPacker.GetStr(StringTable.Get(10030), "");
            ProfessionCode = unPacker.GetStr(StringTable.Get(10052), "");
            BusinessLicence = unPacker.GetStr(StringTable.Get(10086), "");
            IndustryRange = unPacker.GetStr(StringTable.Get(10122), "");
            IndustryType = unPacker.GetStr(StringTable.Get(10154), "");
            // CorpRiskType and CorpRiskComfirm are read independently as chars; the property name
            // CorpRiskComfirm must stay as written, since callers bind to that exact spelling.
            CorpRiskType = unPacker.GetChar(StringTable.Get(10184), ' ');
            CorpRiskComfirm = unPacker.GetChar(StringTable.Get(10216), ' ');
            CompanyName = unPacker.GetStr(StringTable.Get(8092), "");
            RelationTel = unPacker.GetStr(StringTable.Get(10254), "");
            OfficeTel = unPacker.GetStr(StringTable.Get(10282), "");
            MsnId = unPacker.GetStr(StringTable.Get(10306), "");
            Officezip = unPacker.GetStr(StringTable.Get(10322), "");
            // BenefitPerson is the last field read; once this line completes, every property
            // except RequestID holds this reply's value and any earlier parse has been fully
            // replaced.
            BenefitPerson = unPacker.GetStr(StringTable.Get(10344), "");
        }
    }
}
