/*
 * A data holder for one self-test result. It travels inside a CommandMessage reply, and the data
 * service passes it on as its test response.
 */
namespace Model.Commands
{
    /// <summary>
    /// The unit's verdict on one self-test.
    /// </summary>
    public class TestResponse
    {
        public TestResponse()
        {
        }

        public TestResponse(string name, string testParameter, string status, bool passed)
        {
            Name = name;
            TestParameter = testParameter;
            Status = status;
            Passed = passed;
        }

        public string Name { get; set; }
        public string TestParameter { get; set; }
        public string Status { get; set; }
        public bool Passed { get; set; }
    }
}
