// The table packer: reads each table's rows kept as JSON (src/Resources/Tables/<Name>.json, a list of rows of the
// game's table class <Name>, only the fields that matter) and writes the protobuf List<Name> the loader reads from
// "Data/<Name>" (src/Resources/Data/<Name>.bytes).
// dotnet run --project stubs/TablePacker [-- resourcesFolder]   (default: src/Resources, from the project's root)
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Destiny.Framework;

public static class Program
{
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions
    {
        IncludeFields = true,
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
        Converters = { new JsonStringEnumConverter() },
    };

    public static int Main(string[] args)
    {
        string resources = args.Length > 0 ? args[0] : Path.Combine("src", "Resources");
        Type[] tables = typeof(ISource).Assembly.GetTypes().Where(t => typeof(ISource).IsAssignableFrom(t) && !t.IsAbstract).ToArray();
        foreach (string file in Directory.GetFiles(Path.Combine(resources, "Tables"), "*.json").OrderBy(f => f))
        {
            string name = Path.GetFileNameWithoutExtension(file);
            Type[] found = tables.Where(t => t.Name == name).ToArray();
            if (found.Length != 1)
            {
                Console.Error.WriteLine(name + ": " + found.Length + " table classes of that name");
                return 1;
            }
            Type listType = typeof(List<>).MakeGenericType(found[0]);
            IList rows = (IList)JsonSerializer.Deserialize(File.ReadAllText(file), listType, Options);
            File.WriteAllBytes(Path.Combine(resources, "Data", name + ".bytes"), SerializationHelper.Serialize(rows));
            Console.WriteLine(name + ": " + rows.Count + " rows");
        }
        return 0;
    }
}
