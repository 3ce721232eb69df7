/*
 * Links a PatientId to a TreatmentPlanSoundId and carries a Sound object marked NotMapped.
 */
using DentistRepository.Model.DataAnotation;

namespace DentistRepository.Model
{
    public class TreatmentPlanSound_Patient : Notifier
    {
        public TreatmentPlanSound_Patient()
        {
            // Sound is never null on a new object, and the new sound's own constructor already
            // stamps its InputTime.
            _sound = new TreatmentPlanSound();
        }
        public int ID { get; set; }
        /// <summary>
        /// 患者ID
        /// </summary>
        public int PatientId{get;set;}
        /// <summary>
        /// 语音ID
        /// </summary>
        public int TreatmentPlanSoundId{get;set;}

        private TreatmentPlanSound _sound;
        [NotMapped]
        public TreatmentPlanSound Sound
        {
            get { return _sound; }
            set { _sound = value;OnPropertyChanged("Sound"); }
        } 
    }
}
