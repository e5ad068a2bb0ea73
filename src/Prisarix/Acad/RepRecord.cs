/*
 * One plain report row: every field is a string except baId, eqCount and isNumerical.
 */
namespace Prisarix.Acad;

public struct RepRecord
{
    public string posNum;
    public string name;
    public string type;
    public string code;
    public string mnf;
    public string measure;
    public string count;
    public string mass;
    public string comment;
    public int baId;
    public int eqCount;
    public string tableName;
    public bool isNumerical;
}
