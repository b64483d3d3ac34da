/*
 * Plain data holder pairing a name with a birth date.
 */
using System;

namespace gardenor.lims.adminpanel.Models.Test
{
    public class TestModel
    {
        public string Name { get; set; }
        public DateTime BirthDate { get; set; }
    }
}
