/*
 * Holds a Factory's identity, location GUID strings, contact details, remarks and start time;
 * every property except SerialNumber keeps a private field and calls OnPropertyChanged from
 * Notifier with its own name each time it is set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;
using DentistRepository.Model;

namespace DentistRepository.Model
{
    public class Factory : Notifier
    {
        private int _id;
        private Nullable<int> _platformFacId;
        private string _provinceGuid;
        private string _name;
        private string _cityGuid;
        private string _districtGuid;
        private string _address;
        private string _companyTel;
        private string _contactMan;
        private string _contactTel;
        private string _contactPhone;
        private string _companyWeb;
        private string _remark;
        private string _briefIntroduction;
        private Nullable<System.DateTime> _startTime;

        /// <summary>
        /// NotMapped and plain, so changing it calls nothing.
        /// </summary>
        [NotMapped]
        public int SerialNumber { get; set; }
        /// <summary>
        /// Setters assign and notify unconditionally, even when the value is unchanged; the name
        /// string must be changed along with the property if either is renamed.
        /// </summary>
        public int ID { get { return _id; } set { _id = value; OnPropertyChanged("ID"); } }
        /// <summary>
        /// Nullable, so an unset value reads null rather than 0.
        /// </summary>
        public Nullable<int> PlatformFacId { get { return _platformFacId; } set { _platformFacId = value; OnPropertyChanged("PlatformFacId"); } }
        [StringLength(50)]
        public string Name { get { return _name; } set { _name = value; OnPropertyChanged("Name"); } }
        /// <summary>
        /// A length of 36 fits a GUID in its hyphenated text form, 32 hex digits plus 4 hyphens.
        /// </summary>
        [StringLength(36)]
        public string ProvinceGuid { get { return _provinceGuid; } set { _provinceGuid = value; OnPropertyChanged("ProvinceGuid"); } }
        [StringLength(36)]
        public string CityGuid { get { return _cityGuid; } set { _cityGuid = value; OnPropertyChanged("CityGuid"); } }
        /// <summary>
        /// DistrictGuid carries no StringLength attribute, unlike the other two GUID strings.
        /// </summary>
        public string DistrictGuid { get { return _districtGuid; } set { _districtGuid = value; OnPropertyChanged("DistrictGuid"); } }
        [StringLength(200)]
        public string Address { get { return _address; } set { _address = value; OnPropertyChanged("Address"); } }
        [StringLength(50)]
        public string CompanyTel { get { return _companyTel; } set { _companyTel = value; OnPropertyChanged("CompanyTel"); } }
        /// <summary>
        /// ContactMan is capped at 20 characters, shorter than the phone fields at 50.
        /// </summary>
        [StringLength(20)]
        public string ContactMan { get { return _contactMan; } set { _contactMan = value; OnPropertyChanged("ContactMan"); } }
        [StringLength(50)]
        public string ContactTel { get { return _contactTel; } set { _contactTel = value; OnPropertyChanged("ContactTel"); } }
        [StringLength(50)]
        public string ContactPhone { get { return _contactPhone; } set { _contactPhone = value; OnPropertyChanged("ContactPhone"); } }
        [StringLength(50)]
        public string CompanyWeb { get { return _companyWeb; } set { _companyWeb = value; OnPropertyChanged("CompanyWeb"); } }
        /// <summary>
        /// Remark and BriefIntroduction both allow up to 200 characters.
        /// </summary>
        [StringLength(200)]
        public string Remark { get { return _remark; } set { _remark = value; OnPropertyChanged("Remark"); } }
        [StringLength(200)]
        public string BriefIntroduction { get { return _briefIntroduction; } set { _briefIntroduction = value; OnPropertyChanged("BriefIntroduction"); } }
        /// <summary>
        /// Nullable, so an unset start time reads null.
        /// </summary>
        public Nullable<System.DateTime> StartTime { get { return _startTime; } set { _startTime = value; OnPropertyChanged("StartTime"); } }
    }
}
