/*
 * Write builds a description from the maker and product codes. It gives the description one
 * template, whose type id marks it as a configuration and which holds a function list with one
 * function. Both are saved into the folder, zipped if asked, and the description's type id is
 * returned for callers to match against connections.
 */
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.Tests.MalPool
{
    /// <summary>
    /// Writes the description of a plug-in (MAL.IMD) with its configuration template (Main.IMT),
    /// which holds one function, the way the description editor saves it.
    /// </summary>
    internal static class PlugInFiles
    {
        public static string Write(string folder, string maker, string product, bool zip = false)
        {
            Directory.CreateDirectory(folder);
            MalDescription description = new MalDescription();
            description.TypeId = MalDescription.GetTypeIdFromCode(maker, product);
            description.Caption = product;

            MalTemplate template = new MalTemplate();
            // Keeps the description's type id but replaces its characters 9 to 12 with the
            // configuration class id.
            template.TypeId = description.TypeId.Substring(0, 9) + MalPoolObjectWithType.GetClassTypeIdString(MalClassType.MalConfiguration) + description.TypeId.Substring(13);
            template.TypeName = "Main";
            MalFunctionList functions = new MalFunctionList();
            MalFunction function = new MalFunction();
            function.Name = "Reset";
            function.Caption = "Reset device";
            functions.AddChild(function);
            template.AddChild(functions);

            // The template is handed to the description before saving.
            description.Init(new List<MalTemplate> { template }, false);
            description.SaveAll(folder, zip);
            return description.TypeId;
        }
    }
}
