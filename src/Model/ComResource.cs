/*
 * Holds one stored file: its raw bytes in Data, its file type string, an update time, and the
 * GroupId plus a reference to the ComResourceGroup it belongs to.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public partial class ComResource
    {
        public int ID { get; set; }
        public int GroupId { get; set; }
        [StringLength(128)]
        [Required]
        public string FileType { get; set; }//文件类型 .jpg .pdf .doc .png .bmp
        [Required]
        public byte[] Data { get; set; }//文件数据
        public System.DateTime UpdateDate { get; set; }

        public ComResource() { }
        public virtual ComResourceGroup ComResourceGroup { get; set; }
    }
}
