/*
 * Bindable treatment-plan record for one patient and charge item, whose setters store a value and
 * then call OnPropertyChanged with the property's name. The single stored PlanExecutionTime is
 * also exposed through three views marked NotMapped: a date part, an hour and a minute. Each view
 * is derived from the stored value on read and written back into it on set. Their setters pass
 * PlanExecutionTime, not their own names, to OnPropertyChanged.
 */
using System;
using DentistRepository.Model.DataAnotation;

namespace DentistRepository.Model
{
    public class TreatmentPlan : Notifier
    {
        private int _serialNumber;
        /// <summary>
        /// 序号
        /// </summary>
        [NotMapped]
        public int SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; OnPropertyChanged("SerialNumber"); }
        } 
        private int _id;

        public int ID
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("ID"); }
        }
        private int _chargeItemId;
        /// <summary>
        /// 费用项目编码
        /// </summary>
        public int ChargeItemId
        {
            get { return _chargeItemId; }
            set { _chargeItemId = value; OnPropertyChanged("ChargeItemId"); }
        }
        private int _patientId;
        /// <summary>
        /// 患者ID
        /// </summary>
        public int PatientId
        {
            get { return _patientId; }
            set { _patientId = value; OnPropertyChanged("PatientId"); }
        }
        private string _chargeItemName;
        /// <summary>
        /// 费用项目名称
        /// </summary>
        public string ChargeItemName
        {
            get { return _chargeItemName; }
            set { _chargeItemName = value; OnPropertyChanged("ChargeItemName"); }
        }
        private int _number;
        /// <summary>
        /// 数量
        /// </summary>
        public int Number
        {
            get { return _number; }
            set { _number = value; OnPropertyChanged("Number"); }
        }
        private DateTime _inputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return _inputTime; }
            set { _inputTime = value; OnPropertyChanged("InputTime"); }
        }
        private DateTime? _planExecutionTime;
        /// <summary>
        /// 计划执行时间
        /// </summary>
        public DateTime? PlanExecutionTime
        {
            get { return _planExecutionTime; }
            set { _planExecutionTime = value; OnPropertyChanged("PlanExecutionTime"); }
        }
        
        /// <summary>
        /// 计划执行时间 只取日期部分
        /// </summary>
        [NotMapped]
        public DateTime? PlanExecutionTimeDatePart
        {
            // Returns midnight of the stored day, or null when no time is stored.
            get {
                if (_planExecutionTime.HasValue)
                    return _planExecutionTime.Value.Date;
                else
                    return null;
            }
            set {
                // When either side is null the incoming value is taken whole, including its own
                // time of day, and a null clears the stored time.
                if (!_planExecutionTime.HasValue || !value.HasValue)
                {
                    _planExecutionTime = value;
                    OnPropertyChanged("PlanExecutionTime");
                    return;
                }
                // Year, month and day come from the new value, and hour, minute, second and
                // millisecond from the stored one. For example, a stored 14:30:15.250 is kept at
                // 14:30:15.250 on the newly chosen day, while ticks below a millisecond are
                // dropped.
                _planExecutionTime = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, _planExecutionTime.Value.Hour, _planExecutionTime.Value.Minute, _planExecutionTime.Value.Second,_planExecutionTime.Value.Millisecond);
                OnPropertyChanged("PlanExecutionTime");
            }
        }

        /// <summary>
        /// 计划执行时间只取小时部分
        /// </summary>
        [NotMapped]
        public int PlanExecutionTimeHour
        {
            // Returns 0 both when no time is stored and at midnight, so those two cases read the
            // same.
            get {
                if (_planExecutionTime.HasValue)
                    return _planExecutionTime.Value.Hour;
                return 0;
            }
            set {
                if (!_planExecutionTime.HasValue)
                {
                    // With no stored time the base is DateTime's default value, MinValue, so
                    // setting 9 gives 09:00 on that first day.
                    _planExecutionTime = new DateTime().AddHours(value);
                    OnPropertyChanged("PlanExecutionTime");
                    return;
                }
                // Subtracts the current hour and adds the new one, keeping the day, minutes and
                // seconds. For example, 10:45 set to 15 gives 15:45, and a value of 25 carries
                // into the next day as 01:45.
                _planExecutionTime = _planExecutionTime.Value.AddHours(-_planExecutionTime.Value.Hour).AddHours(value);
                OnPropertyChanged("PlanExecutionTime");
            }
        }
        /// <summary>
        /// 计划执行时间只取 分钟部分
        /// </summary>
        [NotMapped]
        public int PlanExecutionTimeMinute
        {
            get {
                if (_planExecutionTime.HasValue)
                    return _planExecutionTime.Value.Minute;
                return 0;
            }
            set
            {
                if (!_planExecutionTime.HasValue)
                {
                    // With no stored time the base is DateTime's default value, so setting 30
                    // gives 00:30 on that first day.
                    _planExecutionTime = new DateTime().AddMinutes(value);
                    OnPropertyChanged("PlanExecutionTime");
                    return;
                }
                // Subtracts the current minute and adds the new one, keeping the hour and seconds.
                // For example, 10:45 set to 5 gives 10:05, and 75 carries over to 11:15.
                _planExecutionTime = _planExecutionTime.Value.AddMinutes(-_planExecutionTime.Value.Minute).AddMinutes(value);
                OnPropertyChanged("PlanExecutionTime");
            }
        }
        private string _patientIntention;
        /// <summary>
        /// 患者意向
        /// </summary>
        public string PatientIntention
        {
            get { return _patientIntention; }
            set { _patientIntention = value; OnPropertyChanged("PatientIntention"); }
        }
        /// <summary>
        /// Nullable, so a plan may have no state at all.
        /// </summary>
        private TreatmentPlanState? _state;
        /// <summary>
        /// 计划执行状态
        /// </summary>
        public TreatmentPlanState? State
        {
            get { return _state; }
            set { _state = value;OnPropertyChanged("State"); }
        }
    } 
}
