/*
 * Carries a patient's queue number and position, doctor, department and local ids to the online
 * gateway, and carries back its reply: a result code and a QR code URL. WCF's
 * DataContractSerializer sends only members marked DataMember, so a new property needs that
 * attribute to be sent.
 */
using System;
using System.Runtime.Serialization;

namespace NetOrder.Models.Dentist
{
    [DataContract]
    public class DentistGatewayPostRequest_PatientWaitingInfo
    {
        [DataMember]
        public string SequenceNO { get; set; }
        [DataMember]
        public int SequencePosition { get; set; }
        [DataMember]
        public string DoctorName { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public int LocalPatientId { get; set; }
        [DataMember]
        public int LocalRegistrationId { get; set; }
    }

    [DataContract]
    public class DentistGatewayPostResponse
    {
        [DataMember]
        public DentistGatewayPostResponseResultCode ResultCode { get; set; }
        [DataMember]
        public string QRCodeUrl { get; set; }
    }
}
