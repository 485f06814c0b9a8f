// A small game project made for the tests: a .csproj naming data\Content.contentproj, whose content
// lists a model (again in a folder), an image and a sound and whose Release build for Windows fails, and a compiled data folder.
using System.IO;

namespace Tests
{
    /// <summary>
    /// Builds a new game project under the temp folder, in a folder with a random name, and returns
    /// its .csproj path for the tests to open.
    /// </summary>
    public static class GameProject
    {
        public static string Make()
        {
            // The random suffix gives each call its own root, so one call's files stay apart from
            // another's.
            string root = Path.Combine(Path.GetTempPath(), "txb-game-" + Path.GetRandomFileName());
            string data = Path.Combine(root, "data");
            foreach (string folder in new[] { "models", "images", "sounds", "levels" })
            {
                Directory.CreateDirectory(Path.Combine(data, folder));
            }
            // Compiled output exists only under the Debug|x86 OutputPath that the .csproj names,
            // and it repeats the data\models layout including the boats subfolder; one test
            // renames Debug to Release to check the fallback.
            Directory.CreateDirectory(Path.Combine(root, "bin/x86/Debug/data/models/boats"));
            Directory.CreateDirectory(Path.Combine(data, "models/boats"));
            File.WriteAllText(Path.Combine(root, "Game.csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\n" +
                "  <PropertyGroup><AssemblyName>Game</AssemblyName></PropertyGroup>\n" +
                "  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|x86' \"><OutputPath>bin\\x86\\Debug\\</OutputPath></PropertyGroup>\n" +
                "  <ItemGroup><NestedContentProject Include=\"data\\Content.contentproj\" /></ItemGroup>\n" +
                "</Project>\n");
            // ship.dts is listed twice, in models and in models\boats, so two assets with the same
            // name can be told apart by their folder.
            File.WriteAllText(Path.Combine(data, "Content.contentproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\n" +
                "  <ItemGroup>\n" +
                "    <Compile Include=\"models\\ship.dts\" />\n" +
                "    <Compile Include=\"models\\boats\\ship.dts\" />\n" +
                "    <Compile Include=\"images\\grass.png\" />\n" +
                "    <Compile Include=\"sounds\\boom.wav\" />\n" +
                "  </ItemGroup>\n" +
                "  <Target Name=\"Build\"><Error Condition=\"'$(Configuration)|$(XnaPlatform)' == 'Release|Windows'\" Text=\"ship.dts: no importer\" /></Target>\n" +
                "</Project>\n");
            File.WriteAllText(Path.Combine(data, "models/ship.dts"), "ship");
            // Only the .dts files get compiled copies; the image and the sound exist only as
            // source files.
            File.WriteAllText(Path.Combine(root, "bin/x86/Debug/data/models/ship.dts"), "ship");
            File.WriteAllText(Path.Combine(data, "models/boats/ship.dts"), "ship");
            File.WriteAllText(Path.Combine(root, "bin/x86/Debug/data/models/boats/ship.dts"), "ship");
            // grass.png is a copy of an image from the editor's own data folder, so it holds real
            // image bytes, while the other files hold short text.
            File.Copy(Path.Combine(Editor.Folder, "data/images/spark.png"), Path.Combine(data, "images/grass.png"));
            File.WriteAllText(Path.Combine(data, "sounds/boom.wav"), "boom");
            // The returned path's folder is the project root, and the data folder sits under it.
            return Path.Combine(root, "Game.csproj");
        }
    }
}
