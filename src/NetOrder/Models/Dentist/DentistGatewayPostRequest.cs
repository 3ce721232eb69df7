/*
 * Carries a gateway request of a given Type with login name and password, an optional
 * LocalPatientId and a list of patient waiting entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NetOrder.Models.Dentist
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized; all five properties here
    /// are marked.
    /// </summary>
    [DataContract]
    public class DentistGatewayPostRequest
    {
        [DataMember]
        public DentistGatewayPostRequestType Type { get; set; }
        [DataMember]
        public int? LocalPatientId { get; set; }
        [DataMember]
        public string LoginName { get; set; }
        [DataMember]
        public string LoginPwd { get; set; }
        [DataMember]
        public List<DentistGatewayPostRequest_PatientWaitingInfo> PatientWaitingInfo { get; set; }
    }
}
