/*
 * Plain data shapes for the JSON document the exporter writes next to each schema. One root object
 * holds twelve sections, and each section is a keys string array plus a rows array. There is no
 * logic here, so the shape alone decides the JSON layout.
 */
namespace Prisarix.OPS.FireSchema.BolidJsonSchema;

public sealed class JsonBolidSchema
{
    /// <summary>
    /// Under default Newtonsoft settings these property names become the JSON member names exactly
    /// as spelled, lowercase with underscores. Renaming a property changes the output file.
    /// </summary>
    public Device device {get;set;}
    public Zone zone{get;set;}
    public Zone_Group zone_group{get;set;}
    public Input input{get;set;}
    public Output output{get;set;}
    public Reader reader{get;set;}
    public Channel channel{get;set;}
    public Access_Group access_group{get;set;}
    public User user{get;set;}
    public Script script{get;set;}
    public Program program{get;set;}
    public Controller controller{get;set;}
}

public sealed class Device
{
    /// <summary>
    /// Nothing here ties rows to keys, so a row with fewer or more cells than there are keys is
    /// accepted as is.
    /// </summary>
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Zone
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Zone_Group
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Input
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Output
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Reader
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Channel
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Access_Group
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class User
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Script
{
    public string[] keys {get;set;}

    public object[] rows {get;set;}
}

public sealed class Program
{
    public string[] keys {get;set;}

    public object[][] rows {get;set;}
}

public sealed class Controller
{
    public string[] keys {get;set;}
    public object[][] rows {get;set;}
}
