/*
 * Holds one spied entry: a description, the name of the element it reads, and its numeric value.
 */
namespace xPCTargetLib
{
    public class RTPCSpy
    {
        private string description;
        private string element;
        private double eleValue;



        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Element
        {
            get { return element; }
            set { element = value; }
        }

        public double Value
        {
            get { return eleValue; }
            set { eleValue = value; }
        }

        /// <summary>
        /// Value starts at zero, and Description and Element stay null until set.
        /// </summary>
        public RTPCSpy()
        {
            this.eleValue = 0.0d;
        }


    }
}
