/*
 * Checks model classes on their own, without a database. The tests cover default values set by
 * constructors, and bool or enum wrappers that read and write an underlying number. They also
 * cover the split date/hour/minute views of a plan time, PropertyChanged notifications, and a
 * DataContractSerializer round trip of the gateway request and response messages.
 */
using DentistRepository.Model;
using NetOrder.Models.Dentist;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using Xunit;

namespace DentistRepository.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ANewLabOrderIsDueInAWeekAndNotATryIn()
        {
            var order = new Order_Order();
            // A new order plans to finish seven days from today, and AcceptDate starts equal to
            // PlanFinishDate.
            Assert.Equal(DateTime.Now.AddDays(7).Date, order.PlanFinishDate.Date);
            Assert.Equal(order.PlanFinishDate, order.AcceptDate);
            Assert.False(order.IsTryBool);
            // IsTryBool reads true for any OrderType other than 0, as 2 shows; writing it stores 1
            // for true and 0 for false.
            order.OrderType = 2;
            Assert.True(order.IsTryBool);
            order.IsTryBool = true;
            Assert.Equal(1, order.OrderType);
            order.IsTryBool = false;
            Assert.Equal(0, order.OrderType);
        }

        [Fact]
        public void APatientIsValidOnceSavedAndVipFollowsIsVip()
        {
            var patient = new Patient();
            Assert.False(patient.IsValidPatient);
            // A patient counts as valid once it has a nonzero ID. IsVipBool follows the same rule
            // as IsTryBool: 2 reads as true and false writes 0.
            patient.ID = 3;
            Assert.True(patient.IsValidPatient);
            patient.IsVIP = 2;
            Assert.True(patient.IsVipBool);
            patient.IsVipBool = false;
            Assert.Equal(0, patient.IsVIP);
        }

        [Fact]
        public void PlanExecutionTimePartsEditTheTime()
        {
            var plan = new TreatmentPlan { PlanExecutionTime = new DateTime(2020, 3, 5, 14, 30, 15) };
            // Each part setter changes only its own part of PlanExecutionTime, so 14:30:15 becomes
            // 9:45:15 on the new day with the seconds kept. Setting the date part to null clears
            // the whole time, and the hour then reads as 0.
            plan.PlanExecutionTimeDatePart = new DateTime(2020, 3, 7);
            plan.PlanExecutionTimeHour = 9;
            plan.PlanExecutionTimeMinute = 45;
            Assert.Equal(new DateTime(2020, 3, 7, 9, 45, 15), plan.PlanExecutionTime);
            Assert.Equal(new DateTime(2020, 3, 7), plan.PlanExecutionTimeDatePart);
            Assert.Equal(new[] { 9, 45 }, new[] { plan.PlanExecutionTimeHour, plan.PlanExecutionTimeMinute });
            plan.PlanExecutionTimeDatePart = null;
            Assert.Null(plan.PlanExecutionTime);
            Assert.Equal(0, plan.PlanExecutionTimeHour);
        }

        [Fact]
        public void AVoiceNoteKeepsItsTypeAsANumber()
        {
            // The enum is stored as its number in SoundType: 处方 writes -2, and -1 reads back as
            // 回访. TreatmentPlanSoudTypes lists just 治疗确认 and 回访, in that order.
            var sound = new TreatmentPlanSound { EnumSoundType = TreatmentPlanSoundType.处方 };
            Assert.Equal(-2, sound.SoundType);
            sound.SoundType = -1;
            Assert.Equal(TreatmentPlanSoundType.回访, sound.EnumSoundType);
            Assert.Equal(new List<TreatmentPlanSoundType> { TreatmentPlanSoundType.治疗确认, TreatmentPlanSoundType.回访 }, TreatmentPlanSound.TreatmentPlanSoudTypes);
            Assert.True((DateTime.Now - sound.InputTime).TotalMinutes < 1);
            Assert.NotNull(new TreatmentPlanSound_Patient().Sound);
        }

        [Fact]
        public void NewRecordsStartWithTheirDefaults()
        {
            var employ = new Employ();
            // A new Employ starts with Sex 男, an empty IDCard, IsDoc and Worked set to 1, zero
            // Salary and IsWaiter 0. OrderSend's SendDate defaults to now, and the Annex and Sound
            // members start out non-null.
            Assert.Equal(new object[] { "男", "", 1, 1, 0m, 0 }, new object[] { employ.Sex, employ.IDCard, employ.IsDoc, employ.Worked, employ.Salary, employ.IsWaiter });
            Assert.True((DateTime.Now - new OrderSend().SendDate).TotalMinutes < 1);
            Assert.NotNull(new Order_Annex().Annex);
            Assert.Equal(0, new FacProduct().IsDeactive);
        }

        [Fact]
        public void ASetterRaisesPropertyChangedWithItsName()
        {
            var names = new List<string>();
            var goods = new Model.WareHouse.WH_Goods();
            ((INotifyPropertyChanged)goods).PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            goods.Code = "A1";
            goods.MeasureUnit = "盒";
            Assert.Equal(new[] { "Code", "MeasureUnit" }, names);
        }

        [Fact]
        public void GatewayMessagesRoundTripThroughTheDataContractSerializer()
        {
            var request = new DentistGatewayPostRequest
            {
                Type = DentistGatewayPostRequestType.叫号提醒,
                LocalPatientId = 5,
                LoginName = "clinic",
                PatientWaitingInfo = new List<DentistGatewayPostRequest_PatientWaitingInfo> { new DentistGatewayPostRequest_PatientWaitingInfo { SequenceNO = "A012", SequencePosition = 3, DoctorName = "王医生", LocalRegistrationId = 9 } }
            };
            var copy = RoundTrip(request);
            // LoginPwd was never set, so it comes back as null, while the enum, numbers and nested
            // waiting-info list survive the round trip.
            Assert.Equal(new object[] { DentistGatewayPostRequestType.叫号提醒, 5, "clinic", null }, new object[] { copy.Type, copy.LocalPatientId, copy.LoginName, copy.LoginPwd });
            var info = copy.PatientWaitingInfo[0];
            Assert.Equal(new object[] { "A012", 3, "王医生", 9 }, new object[] { info.SequenceNO, info.SequencePosition, info.DoctorName, info.LocalRegistrationId });

            var response = RoundTrip(new DentistGatewayPostResponse { ResultCode = DentistGatewayPostResponseResultCode.未绑定公众号, QRCodeUrl = "https://example.invalid/qr" });
            Assert.Equal(DentistGatewayPostResponseResultCode.未绑定公众号, response.ResultCode);
            Assert.Equal("https://example.invalid/qr", response.QRCodeUrl);
        }

        /// <summary>
        /// Serializes the value to a memory stream and reads a new instance back. The stream is
        /// rewound to position 0 first, because otherwise ReadObject would start at the end of the
        /// written data.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
