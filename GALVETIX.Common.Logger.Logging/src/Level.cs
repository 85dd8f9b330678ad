/*
 * The severity of an event. The six levels are fixed instances ordered by priority, and the
 * comparison operators compare priorities, so "level >= Level.Warning" reads as it sounds. Their
 * names start with different letters, so a pattern that keeps one character still tells them apart.
 */
namespace GALVETIX.Common.Logger.Logging {

    public sealed class Level {
        public static readonly Level All = new Level(0, "All", 0);
        public static readonly Level Verbose = new Level(1, "Verbose", 100);
        public static readonly Level Info = new Level(2, "Info", 200);
        public static readonly Level Warning = new Level(3, "Warning", 300);
        public static readonly Level Error = new Level(4, "Error", 400);
        public static readonly Level Fatal = new Level(5, "Fatal", 500);

        private int id;
        private string name;
        private int priority;

        private Level(int _id, string _name, int _priority) {
            id = _id;
            name = _name;
            priority = _priority;
        }

        public int ID {
            get {
                return id;
            }
        }

        public string Name {
            get {
                return name;
            }
        }

        public int Priority {
            get {
                return priority;
            }
        }

        public override string ToString() {
            return name;
        }

        public static bool operator <(Level a, Level b) {
            return a.priority < b.priority;
        }

        public static bool operator <=(Level a, Level b) {
            return a.priority <= b.priority;
        }

        public static bool operator >(Level a, Level b) {
            return a.priority > b.priority;
        }

        public static bool operator >=(Level a, Level b) {
            return a.priority >= b.priority;
        }
    }
}
