// Stands in for the claims REST server, which can't be had here: starts the stand-in of ClaimsServer.cs.
// dotnet run --project stubs/ClaimsApi -- --urls http://127.0.0.1:5080 [--data PATH]
ClaimsApi.ClaimsServer.Create(args).Run();
