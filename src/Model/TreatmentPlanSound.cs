/*
 * Defines the voice types and a bindable sound record holding audio bytes, a duration string, a
 * brief text and an int SoundType. The type is stored only as the int in SoundType, and
 * EnumSoundType converts to and from that one field, so both views always agree. The constructor
 * stamps InputTime with the current local time.
 */
using System;
using System.Collections.Generic;
using DentistRepository.Model.DataAnotation;

namespace DentistRepository.Model
{
    /// <summary>
    /// The members are 0, -1 and -2; SoundType keeps these ints, not the names.
    /// </summary>
    public enum TreatmentPlanSoundType {
        治疗确认 =0,
        回访 = -1,
        处方= -2,
    }

    public class TreatmentPlanSound : Notifier
    {
        public TreatmentPlanSound()
        {
            _inputTime = DateTime.Now;
        }
        private int _id;

        public int ID
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("ID"); }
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
        private byte[] _data;
        /// <summary>
        /// 语音数据
        /// </summary>
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; OnPropertyChanged("Data"); }
        }
        private string _naturalDuration ;
        /// <summary>
        /// 时长（00:00:00）
        /// </summary>
        public string NaturalDuration
        {
            get { return _naturalDuration; }
            set { _naturalDuration = value; OnPropertyChanged("NaturalDuration"); }
        }
        private string _briefIntroduction ;
        /// <summary>
        /// 简介
        /// </summary>
        public string BriefIntroduction
        {
            get { return _briefIntroduction; }
            set { _briefIntroduction = value; OnPropertyChanged("BriefIntroduction"); }
        }
        private int _soundType;
        /// <summary>
        /// 语音类型
        /// </summary>
        public int SoundType
        {
            get { return _soundType; }
            set { _soundType = value; OnPropertyChanged("SoundType"); }
        }
        [NotMapped]
        public TreatmentPlanSoundType EnumSoundType {
            get {
                // Parses the int's text form; a number with no matching member still yields an
                // enum value holding that number rather than failing.
                return (TreatmentPlanSoundType)Enum.Parse(typeof(TreatmentPlanSoundType), _soundType.ToString());
            }
            set {
                // Goes through the SoundType setter, so change notice is raised for SoundType
                // first and then for EnumSoundType.
                SoundType = (int)value;
                OnPropertyChanged("EnumSoundType");
            }
        }
        [NotMapped]
        public static List<TreatmentPlanSoundType> TreatmentPlanSoudTypes {
            get {
                // Builds a new two-item list on each read holding only 0 and -1; the value -2 is
                // left out.
                return new List<TreatmentPlanSoundType>() { TreatmentPlanSoundType.治疗确认, TreatmentPlanSoundType.回访};
            }
        }
    } 
}
