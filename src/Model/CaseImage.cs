/*
 * Describes one clinical photo with its image bytes, file name, CID and PID keys, photographer and
 * capture date, and lets a view tick teeth on it. The teeth live in four strings, Pos1 to Pos4,
 * one per quadrant, and each holds the digits of the marked teeth in that quadrant. The 32 TP
 * properties are views over those strings: TPxy reads whether Posx contains digit y. Writing a TP
 * property goes through SetPos, which sets IsUpdate and rewrites that string. ShootingDate,
 * IsSelected and IsNew are display state, and only IsSelected and IsNew raise change
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /**
     * 病历拍照表对象
     * 对应NQ_CaseImage
     * */
    public class CaseImage : Notifier
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 病历ID
        /// </summary>
        public int CID { get; set; }
        /// <summary>
        /// 图片对象
        /// </summary>
        public byte[] Image { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        [StringLength(50)]
        public string ImageUrl { get; set; }
        /// <summary>
        /// 疾病类型ID
        /// </summary>
        public int? PID { get; set; }
        /// <summary>
        /// 牙位1
        /// </summary>
        [StringLength(20)]
        public string Pos1 { get; set; }
        /// <summary>
        /// 牙位2
        /// </summary>
        [StringLength(20)]
        public string Pos2 { get; set; }
        /// <summary>
        /// 牙位3
        /// </summary>
        [StringLength(20)]
        public string Pos3 { get; set; }
        /// <summary>
        /// 牙位4
        /// </summary>
        [StringLength(20)]
        public string Pos4 { get; set; }
        /// <summary>
        /// 拍照人
        /// </summary>
        public int? DoctorId { get; set; }
        /// <summary>
        /// 拍照日期
        /// </summary>
        public DateTime? InputDate { get; set; }
        /// <summary>
        /// TP18
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP18 { get { return Pos1 != null && Pos1.Contains("8"); } set { SetPos(value, PosType.Pos1, '8'); } }
        /// <summary>
        /// TP17
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP17 { get { return Pos1 != null && Pos1.Contains("7"); } set { SetPos(value, PosType.Pos1, '7'); } }
        /// <summary>
        /// TP16
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP16 { get { return Pos1 != null && Pos1.Contains("6"); } set { SetPos(value, PosType.Pos1, '6'); } }
        /// <summary>
        /// TP15
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP15 { get { return Pos1 != null && Pos1.Contains("5"); } set { SetPos(value, PosType.Pos1, '5'); } }
        /// <summary>
        /// TP14
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP14 { get { return Pos1 != null && Pos1.Contains("4"); } set { SetPos(value, PosType.Pos1, '4'); } }
        /// <summary>
        /// TP13
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP13 { get { return Pos1 != null && Pos1.Contains("3"); } set { SetPos(value, PosType.Pos1, '3'); } }
        /// <summary>
        /// TP12
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP12 { get { return Pos1 != null && Pos1.Contains("2"); } set { SetPos(value, PosType.Pos1, '2'); } }
        /// <summary>
        /// TP11
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP11 { get { return Pos1 != null && Pos1.Contains("1"); } set { SetPos(value, PosType.Pos1, '1'); } }

        /// <summary>
        /// TP21
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP21 { get { return Pos2 != null && Pos2.Contains("1"); } set { SetPos(value, PosType.Pos2, '1'); } }
        /// <summary>
        /// TP22
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP22 { get { return Pos2 != null && Pos2.Contains("2"); } set { SetPos(value, PosType.Pos2, '2'); } }
        /// <summary>
        /// TP23
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP23 { get { return Pos2 != null && Pos2.Contains("3"); } set { SetPos(value, PosType.Pos2, '3'); } }
        /// <summary>
        /// TP24
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP24 { get { return Pos2 != null && Pos2.Contains("4"); } set { SetPos(value, PosType.Pos2, '4'); } }
        /// <summary>
        /// TP25
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP25 { get { return Pos2 != null && Pos2.Contains("5"); } set { SetPos(value, PosType.Pos2, '5'); } }
        /// <summary>
        /// TP26
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP26 { get { return Pos2 != null && Pos2.Contains("6"); } set { SetPos(value, PosType.Pos2, '6'); } }
        /// <summary>
        /// TP27
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP27 { get { return Pos2 != null && Pos2.Contains("7"); } set { SetPos(value, PosType.Pos2, '7'); } }
        /// <summary>
        /// TP28
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP28 { get { return Pos2 != null && Pos2.Contains("8"); } set { SetPos(value, PosType.Pos2, '8'); } }

        /// <summary>
        /// TP38
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP38 { get { return Pos3 != null && Pos3.Contains("8"); } set { SetPos(value, PosType.Pos3, '8'); } }
        /// <summary>
        /// TP37
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP37 { get { return Pos3 != null && Pos3.Contains("7"); } set { SetPos(value, PosType.Pos3, '7'); } }
        /// <summary>
        /// TP36
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP36 { get { return Pos3 != null && Pos3.Contains("6"); } set { SetPos(value, PosType.Pos3, '6'); } }
        /// <summary>
        /// TP35
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP35 { get { return Pos3 != null && Pos3.Contains("5"); } set { SetPos(value, PosType.Pos3, '5'); } }
        /// <summary>
        /// TP34
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP34 { get { return Pos3 != null && Pos3.Contains("4"); } set { SetPos(value, PosType.Pos3, '4'); } }
        /// <summary>
        /// TP33
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP33 { get { return Pos3 != null && Pos3.Contains("3"); } set { SetPos(value, PosType.Pos3, '3'); } }
        /// <summary>
        /// TP32
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP32 { get { return Pos3 != null && Pos3.Contains("2"); } set { SetPos(value, PosType.Pos3, '2'); } }
        /// <summary>
        /// TP31
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP31 { get { return Pos3 != null && Pos3.Contains("1"); } set { SetPos(value, PosType.Pos3, '1'); } }

        /// <summary>
        /// TP41
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP41 { get { return Pos4 != null && Pos4.Contains("1"); } set { SetPos(value, PosType.Pos4, '1'); } }
        /// <summary>
        /// TP42
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP42 { get { return Pos4 != null && Pos4.Contains("2"); } set { SetPos(value, PosType.Pos4, '2'); } }
        /// <summary>
        /// TP43
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP43 { get { return Pos4 != null && Pos4.Contains("3"); } set { SetPos(value, PosType.Pos4, '3'); } }
        /// <summary>
        /// TP44
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP44 { get { return Pos4 != null && Pos4.Contains("4"); } set { SetPos(value, PosType.Pos4, '4'); } }
        /// <summary>
        /// TP45
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP45 { get { return Pos4 != null && Pos4.Contains("5"); } set { SetPos(value, PosType.Pos4, '5'); } }
        /// <summary>
        /// TP46
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP46 { get { return Pos4 != null && Pos4.Contains("6"); } set { SetPos(value, PosType.Pos4, '6'); } }
        /// <summary>
        /// TP47
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP47 { get { return Pos4 != null && Pos4.Contains("7"); } set { SetPos(value, PosType.Pos4, '7'); } }
        /// <summary>
        /// TP48
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool TP48 { get { return Pos4 != null && Pos4.Contains("8"); } set { SetPos(value, PosType.Pos4, '8'); } }

        /// <summary>
        /// Routes a TP setter to the quadrant string named by type and replaces that string with
        /// the rewritten one.
        /// </summary>
        private void SetPos(bool state, PosType type, char chr)
        {
            // Set first and on every call, so it reads true even when the tooth was already in the
            // requested state, e.g. setting TP18 to true while Pos1 already contains 8. Nothing in
            // this class resets it to false.
            this.IsUpdate = true;
            // An unmatched PosType leaves all four strings untouched, although IsUpdate has
            // already been set.
            switch (type)
            {
                case PosType.Pos1:
                    // Each case assigns the result back to the same quadrant property, so only
                    // that quadrant changes.
                    Pos1 = SetPos(state, chr, Pos1);
                    break;
                case PosType.Pos2:
                    Pos2 = SetPos(state, chr, Pos2);
                    break;
                case PosType.Pos3:
                    Pos3 = SetPos(state, chr, Pos3);
                    break;
                case PosType.Pos4:
                    Pos4 = SetPos(state, chr, Pos4);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns a new quadrant string with chr added (state true) or removed (state false), then
        /// sorts all characters by code, which for digits is numeric order. Example: pos "36" with
        /// '8' and true gives "368"; then '6' with false gives "38". Characters other than tooth
        /// digits are kept and sorted in with them.
        /// </summary>
        private string SetPos(bool state, char chr, string pos)
        {
            // A null quadrant is treated as empty, so clearing a tooth on a null string returns ""
            // rather than null; the TP getters read both as no teeth marked.
            if (pos == null)
            {
                pos = "";
            }
            List<char> chrList = pos.ToList();
            // A tooth already in the string is not added again, so one clear removes it.
            if (state && !chrList.Contains(chr))
            {
                // Appending at the end is enough because the sort below moves the digit into
                // place.
                chrList.Add(chr);
            }
            else if (!state)
            {
                // List.Remove drops only the first matching character and does nothing when the
                // tooth is absent.
                chrList.Remove(chr);
            }
            // Sorting makes the stored text independent of the order in which teeth were ticked:
            // ticking 8 then 3, or 3 then 8, both store "38".
            return new string(chrList.OrderBy(x => x).ToArray());
        }

        /// <summary>
        /// 是否更改,本次操作使数据发生了改变
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool IsUpdate { get; set; }

        /// <summary>
        /// Formats InputDate as four-digit year, two-digit month and two-digit day joined by
        /// hyphens, with no time part; a null InputDate gives an empty string instead of throwing.
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public string ShootingDate
        {
            get
            {
                if (this.InputDate != null)
                {
                    return InputDate.Value.ToString("yyyy-MM-dd");
                }
                return "";
            }
        }

        /// <summary>
        /// Selection state for a list of photos; the setter raises IsSelected on each assignment,
        /// even when the value does not change.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// 是否被选中
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool IsSelected
        {
            get { return _isSelected; }
            set 
            { 
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Its setter notifies on every assignment, the same as IsSelected; nothing in this class
        /// sets it.
        /// </summary>
        private bool _isNew;
        /// <summary>
        /// 是否为新拍摄的照片
        /// </summary>
        [Model.DataAnotation.NotMapped]
        public bool IsNew
        {
            get { return _isNew; }
            set 
            { 
                _isNew = value;
                OnPropertyChanged("IsNew");
            }
        }
    }
}
