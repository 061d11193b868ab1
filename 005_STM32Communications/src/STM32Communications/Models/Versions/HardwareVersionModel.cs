/*
 * Holds a board's product name and revision, which can be set only during object initialization
 * and are empty rather than null when not given.
 */
using System;

namespace STM32Communications.Models.Versions
{
    public class HardwareVersionModel
    {
        private readonly string _productName = String.Empty;
        private readonly string _boardRevision = String.Empty;

        public HardwareVersionModel()
        {
        }

        public String ProductName
        {
            get => _productName;
            init => _productName = value;
        }

        public String BoardRevision
        {
            get => _boardRevision;
            init => _boardRevision = value;
        }
    }
}
