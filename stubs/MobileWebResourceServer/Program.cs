// A working replacement for the company's web service (MobileWebResource.asmx): serves the
// MobileWebResourceSoap contract over SOAP with the offices and assignments of a JSON data file.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SoapCore;

namespace MobileWebResourceServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// The server as Main runs it: --urls gives the address, --data the data file (offices.json
        /// beside the program by default).
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var dataFile = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "offices.json");
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton(new MobileWebResourceService(File.ReadAllText(dataFile)));
            var app = builder.Build();
            ((IApplicationBuilder)app).UseSoapEndpoint<MobileWebResourceService>("/MobileWebResource.asmx", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            return app;
        }
    }
}
