namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// <summary>
    /// Protected texts of the back-test client (setting keys, protocol markers, log texts). Each
    /// holds the text of its own name.
    /// </summary>
    public static class Constants
    {
        public const string CFic2IaxgY = "CFic2IaxgY";
        public const string CvSEOrEVdUyYFDMAo = "CvSEOrEVdUyYFDMAo";
        public const string CeYJ2IunqRIUg7OsP = "CeYJ2IunqRIUg7OsP";
        public const string CVSOxZaQCS = "CVSOxZaQCS";
        public const string CrknQgKxpj = "CrknQgKxpj";
        public const string CxAGZyH0NQJ9Oj = "CxAGZyH0NQJ9Oj";
        public const string CmXYeP45Ag3U = "CmXYeP45Ag3U";
        public const string ClFOp4IIeQjto = "ClFOp4IIeQjto";
        public const string CLQOuFerVi0D5WB = "CLQOuFerVi0D5WB";
        public const string CMinWJpN = "CMinWJpN";
        public const string CU4OxG = "CU4OxG";
        public const string CMrSlSsrjHByr = "CMrSlSsrjHByr";
        public const string CoTEtgc9Wa97 = "CoTEtgc9Wa97";
        public const string CxFvAV8I4EXw4Q = "CxFvAV8I4EXw4Q";
        public const string CvgToqXv = "CvgToqXv";
        public const string CuvYa7owEu = "CuvYa7owEu";
        public const string CHAqFrzjvzJY = "CHAqFrzjvzJY";
        public const string CuvCnUBzVr = "CuvCnUBzVr";
        public const string CxpID5IJ3vQhqSg = "CxpID5IJ3vQhqSg";
    }
}
