/// <summary>
/// Common shape of one module's result record, read through TestProzent and Practika.
/// </summary>
public interface IModuleData
{
    int TestProzent { get; set; }
    string Practika { get; set; }
}
