/*
 * Console test driver that configures a RightFindClient, calls Authenticate, then builds a
 * TitleObj from fixed book fields so it can be inspected in a debugger before waiting for Enter.
 */
using System;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.DataExchange.RightFind;

namespace RightFindTestTool
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                RightFindClient client = new RightFindClient
                {
                    ClientId = 0,
                    ApiEmail = "apiuser@example.com",
                    ApiPassword = "<api-password>",
                    SourceId = 0,
                    CurrentUserEmail = "testuser@example.com"
                };

                // Runs before the TitleObj is built; if it throws, the catch prints the message
                // and no TitleObj is created.
                client.Authenticate();

                string isbn = "9781452243016"; // "Encyclopedia of Food Issues"
                // Unused fields are passed as empty strings, not null.
                string issn = "";
                string year = "2015";
                string title = "The SAGE encyclopedia of food issues";
                string author = "";
                string publisher = "";
                string category = "";

                TitleObj result = new TitleObj(isbn, issn, year, title, author, publisher, category);

                System.Console.WriteLine(); // Breakpoint here to inspect result
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            // Reached after success or failure, keeping the console open until Enter is pressed.
            System.Console.ReadLine();
        }
    }
}
