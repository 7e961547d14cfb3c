/*
 * Registers a proxy tool with a Blackboard web services server from the command line. Main reads
 * the server URL and an optional registration password, then opens a Context.WS session with
 * initialize. It swaps the placeholder session token for the session id the server returned and
 * calls registerTool with the fixed list of requested service methods. Finally it prints success,
 * or the server's failure errors.
 */
using System;
using System.Collections.Generic;
using RegisterBBProxy.BbContext;
using Microsoft.Web.Services2.Security.Tokens;
using System.Net;

namespace RegisterBBProxy
{
    class Program
    {
        /// <summary>
        /// Each entry is "Service:operation", naming a web service and one of its operations that
        /// the tool asks permission to call.
        /// </summary>
        private static string[] toolMethods = {
			//Context
			"Context.WS:initialize", "Context.WS:registerTool", "Context.WS:login", "Context.WS:logout",

			//Courses
			"Course.WS:initializeCourseWS", "Course.WS:getCourse",

			//Users
			"User.WS:initializeUserWS", "User.WS:getUser",
			
			//Gradebook
			"Gradebook.WS:initializeGradebookWS", "Gradebook.WS:getGradebookColumns", "Gradebook.WS:getGrades",
			"Gradebook.WS:saveColumns", "Gradebook.WS:deleteColumns", "Gradebook.WS:saveGrades"
            };


        static void Main(string[] args)
        {
            // With no arguments or more than three, only the usage text is printed and the server
            // is never contacted.
            if (args.Length < 1 || args.Length > 3)
            {
                Console.WriteLine("\nUSAGE: RegisterBBProxy ServerURL [Proxy Tool Registration Password]");
                Console.WriteLine("--");
                Console.WriteLine("ServerURL: Fully qualified URL of BlackBoard Webservices ");
                Console.WriteLine("Password: Proxy Tool Registration Password, if required");
                Console.WriteLine("\nExample: RegisterBBProxy http://bbserver/webapps/ws/services 123ABC\n");
                return;
            }

            string serverURL = args[0];
            if (!serverURL.EndsWith("/"))
                serverURL += "/";

            // Without a second argument, registration sends an empty password.
            string password = String.Empty;
            if (args.Length >= 2)
                password = args[1];

            ContextWS contextWS = new ContextWS();
            try
            {
                //******************************************************
                //CONTEXT INITIALIZE

                //Setting URL for this individual webservice since you can't set a base-address
                contextWS.Url = serverURL + "Context.WS";
                // The cookie container keeps any cookies the server sets during initialize so they
                // go back with registerTool.
                contextWS.CookieContainer = new CookieContainer();

                // Before a session exists, initialize is sent a "session" token with the fixed
                // password "nosession".
                UsernameToken utoken = new UsernameToken("session", "nosession", PasswordOption.SendPlainText);
                contextWS.RequestSoapContext.Security.Tokens.Add(utoken);

                initializeResponse resp = contextWS.initialize();
                // The old token is removed rather than kept alongside, so later calls carry only
                // the session id from initialize as the password.
                contextWS.RequestSoapContext.Security.Tokens.Remove(utoken);
                utoken = new UsernameToken("session", resp.@return, PasswordOption.SendPlainText);
                contextWS.RequestSoapContext.Security.Tokens.Add(utoken);

                // An empty list asks for no ticket methods.
                string[] ticketMethods = new string[0];

                RegisterToolResultVO result = contextWS.registerTool("Lorvator", "BlackBoard Proxy", password, 
                    "Lorvator BlackBoard Proxy Tool", "", toolMethods, ticketMethods);
               
                if (result.status == true)
                    Console.WriteLine("\nRegister Tool SUCCESS.\n");
                else
                {
                    // On failure, each string in failureErrors is printed on its own line.
                    Console.WriteLine("\nRegister Tool FAIL.\n");
                    foreach (string err in result.failureErrors)
                        Console.WriteLine(err);
                }
            }
            catch (Exception ex)
            {
                // An exception from any service call is reported by its message only.
                Console.WriteLine("There was a problem registering the tool.");
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Runs whether registration succeeded, failed or threw.
                contextWS.Dispose();
            }
        }
    }
}
