using System;
using System.Collections.Generic;

namespace DCap {
    // names numbered per prefix from 1: "Goal: G1", "Goal: G2", ...
    public class SerialName {
        private Dictionary<string, int> serials = new Dictionary<string, int>();

        public string Create(string prefix) {
            int serial;
            // A new prefix leaves serial at 0, so its first name ends in 1.
            serials.TryGetValue(prefix, out serial);
            serials[prefix] = ++serial;
            return String.Format("{0}{1}", prefix, serial);
        }
    }
}
