namespace Melmerix.CmdEasy.Utilities
{
    public static class RandomStringGenerator
    {
        private const string Letters = "abcdefghijklmnopqrstuvwxyz";

        private static readonly Random random = new Random();

        /// <summary>
        /// A string of random lower case letters, e.g. "qk" for a length of 2.
        /// </summary>
        public static string GetRandomString(int length)
        {
            var chars = new char[length];
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    chars[i] = Letters[random.Next(Letters.Length)];
                }
            }
            return new string(chars);
        }
    }
}
