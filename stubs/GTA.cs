// Stand-in for GTA V with ScriptHookVDotNet (v2 API): the host that loads scripts and feeds them keys.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GTA
{
    public abstract class Script
    {
        internal static Keys PressedKey;

        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;

        public static void Wait(int ms) => System.Threading.Thread.Sleep(ms);

        public static void Main(string[] assemblies)
        {
            var scripts = assemblies.SelectMany(a => Assembly.LoadFrom(a).GetTypes()).Where(t => t.IsSubclassOf(typeof(Script)))
                .Select(t => (Script)Activator.CreateInstance(t)).ToList();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                PressedKey = (Keys)Enum.Parse(typeof(Keys), line, true);
                scripts.ForEach(s => s.KeyDown?.Invoke(s, new KeyEventArgs(PressedKey)));
                scripts.ForEach(s => s.Tick?.Invoke(s, EventArgs.Empty));
            }
        }
    }

    public class Model
    {
        string name;

        public Model(string name) { this.name = name; }

        /// <summary>
        /// The stub hashes the name with string.GetHashCode, while ScriptHookVDotNet uses the
        /// game's joaat hash of the name.
        /// </summary>
        public int Hash => name.GetHashCode();
        public bool IsInCdImage => //!< peds.rpf stands in for the game's archive
            File.Exists("peds.rpf") && File.ReadAllLines("peds.rpf").Contains(name);
        public bool IsValid => IsInCdImage;
        public bool IsLoaded { get; private set; }

        public void Request(int timeout) => IsLoaded = IsInCdImage;
        public void MarkAsNoLongerNeeded() => IsLoaded = false;
    }

    public static class Game { public static Player Player { get; } = new Player(); }

    public class Player { public Ped Character { get; } = new Ped(); }

    public class Ped { public int Handle => 1; }

    public static class UI { public static void Notify(string message) => Console.WriteLine(message); }
}

namespace GTA.Native
{
    public enum Hash { SET_PLAYER_MODEL, SET_PED_DEFAULT_COMPONENT_VARIATION }

    public static class Function
    {
        /// <summary>
        /// The stub only prints the native and its arguments; ScriptHookVDotNet calls it in the
        /// game.
        /// </summary>
        public static void Call(Hash hash, params object[] arguments) => Console.WriteLine(hash + "(" + string.Join(", ", arguments) + ")");
    }
}
