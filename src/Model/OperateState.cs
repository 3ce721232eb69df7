namespace DentistRepository.Model
{
    /// <summary>
    /// Members take implicit values from zero in declaration order, so reordering changes any
    /// stored or compared integer.
    /// </summary>
    public enum OperateState:int
    {
        删除,
        保存,
        添加
    }
}
