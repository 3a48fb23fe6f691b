/*
 * Supplies a concrete class for each of the seven REST interfaces declared below, and none of
 * these classes builds HTTP itself. Every method packs its arguments into an object array and asks
 * the Refit IRequestBuilder for a delegate matched by method name and parameter types. It then
 * runs that delegate with the class's HttpClient and casts the returned object to the interface's
 * Task type. Each class keeps only the HttpClient and builder handed to its constructor. Every
 * interface method appears twice, once public and once as an explicit interface implementation,
 * with identical bodies.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.Services.Models.User.Token;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Syletix.Claims.CoreRefitInternalGenerated;
using MessageResultDto = Syletix.Claims.Core.Infrastructure.Services.Models.MessageResultDto;
namespace Refit.Implementation {
    /// <summary>
    /// Static container for the forwarding classes. The nested classes carry no access modifier, so
    /// they are private to it, and outside code reaches them only through their interface type or
    /// by reflection. The attributes keep this code out of coverage reports, mark it as non-user
    /// code for the debugger and hide it from IntelliSense.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Syletix.Claims.CoreRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    static class Generated
    {
        /// <summary>
        /// Implements IAttachmentRestService. The download request it triggers is described
        /// entirely by the attributes on that interface, not by anything in this class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Syletix.Claims.CoreRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class SyletixClaimsCoreInfrastructureServicesRestInterfacesIAttachmentRestService : global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IAttachmentRestService{
        /// <summary>
        /// Refit component that turns an interface method plus its argument values into an HTTP
        /// call. It is passed in rather than created here, so whoever constructs this class decides
        /// which builder and settings apply.
        /// </summary>
        readonly IRequestBuilder requestBuilder;
        /// <summary>
        /// Both dependencies are stored as given with no null check. A null builder therefore fails
        /// with a NullReferenceException on the first method call, not here.
        /// </summary>
        public SyletixClaimsCoreInfrastructureServicesRestInterfacesIAttachmentRestService (global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }


        /// <summary>
        /// Every request from this instance goes through this HttpClient. Its base address and
        /// handlers decide where the relative routes from the interface attributes end up.
        /// </summary>
        public global::System.Net.Http.HttpClient Client { get; }


        /// <summary>
        /// Public entry used when the caller holds the concrete type. Example: Download("abc", 42)
        /// builds arguments {"abc", 42} with 42 boxed, and the type list {string, int} lets the
        /// builder pick the interface's Download(string, int). The argument order must match the
        /// declared parameter order, because the builder binds values by position to the Header and
        /// AliasAs attributes.
        /// </summary>
        public global::System.Threading.Tasks.Task<HttpResponseMessage> Download(string authorization, int attachmentId) {
            var arguments = new object[] { authorization, attachmentId };
            // BuildRestResultFuncForMethod returns a delegate that takes the client and the
            // argument array and yields object. The direct cast to Task<HttpResponseMessage>
            // throws InvalidCastException if the delegate yields any other type, and lets a null
            // through unchanged.
            return
                ((global::System.Threading.Tasks.Task<HttpResponseMessage>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Download",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// Explicit implementation that runs when the call is made through an
        /// IAttachmentRestService reference, which is how outside code reaches this private class.
        /// Its body repeats the public method, so a change to one must be mirrored in the other.
        /// </summary>
        global::System.Threading.Tasks.Task<HttpResponseMessage>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IAttachmentRestService.Download(string authorization, int attachmentId) {
            // A new argument array is built on every call, so concurrent calls never share
            // argument state.
            var arguments = new object[] { authorization, attachmentId };
            return
                ((global::System.Threading.Tasks.Task<HttpResponseMessage>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Download",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }
}
        /// <summary>
        /// Implements IDiagnosticsRestService with the same forwarding pattern, holding no state
        /// beyond its client and builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Syletix.Claims.CoreRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class SyletixClaimsCoreInfrastructureServicesRestInterfacesIDiagnosticsRestService : global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IDiagnosticsRestService{
        readonly IRequestBuilder requestBuilder;
        public SyletixClaimsCoreInfrastructureServicesRestInterfacesIDiagnosticsRestService (global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }


        public global::System.Net.Http.HttpClient Client { get; }


        /// <summary>
        /// The DiagnosticDto goes into the array as-is. The builder turns it into the request body
        /// by following the Body attribute on the interface parameter, so a null file reaches the
        /// builder unchanged.
        /// </summary>
        public global::System.Threading.Tasks.Task<HttpResponseMessage> Upload(string authorization, DiagnosticDto file) {
            var arguments = new object[] { authorization, file };
            return
                ((global::System.Threading.Tasks.Task<HttpResponseMessage>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Upload",
                    new global::System.Type[] { typeof(string), typeof(DiagnosticDto) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// Interface-dispatched twin of Upload above. The name "Upload" and the type list {string,
        /// DiagnosticDto} must both match the interface declaration exactly, or the builder cannot
        /// resolve the method.
        /// </summary>
        global::System.Threading.Tasks.Task<HttpResponseMessage>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IDiagnosticsRestService.Upload(string authorization, DiagnosticDto file) {
            var arguments = new object[] { authorization, file };
            return
                ((global::System.Threading.Tasks.Task<HttpResponseMessage>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Upload",
                    new global::System.Type[] { typeof(string), typeof(DiagnosticDto) }
                    )(Client, arguments)
                );
        }
}
        /// <summary>
        /// Implements IEntitiesRestService: six read calls, each taking only the token and
        /// returning a list, all routed through the same builder and client.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Syletix.Claims.CoreRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class SyletixClaimsCoreInfrastructureServicesRestInterfacesIEntitiesRestService : global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IEntitiesRestService{
        readonly IRequestBuilder requestBuilder;
        public SyletixClaimsCoreInfrastructureServicesRestInterfacesIEntitiesRestService (global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }


        public global::System.Net.Http.HttpClient Client { get; }


        /// <summary>
        /// One-element argument array {token}. The single-entry type list {string} is enough to
        /// identify the method, because its name differs from every other method of the interface.
        /// </summary>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<ParameterGetDto>> GetAllParameters(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<ParameterGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAllParameters",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// Same shape as GetAllParameters, with only the method name and the list element type in
        /// the cast changed. Adding another list endpoint means copying this pattern with a new
        /// name in both the public and the explicit version.
        /// </summary>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<AssetGetDto>> GetAllAssets(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<AssetGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAllAssets",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<StaffGetDto>> GetAllStaff(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<StaffGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAllStaff",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// The name passed to the builder is "GetLayout", matching the interface member, while the
        /// element type is LayoutGetDto. If this string and the interface method name differ, the
        /// builder cannot find the method.
        /// </summary>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<LayoutGetDto>> GetLayout(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<LayoutGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetLayout",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<FieldConfigurationGetDto>> GetFieldConfiguration(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<FieldConfigurationGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetFieldConfiguration",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// Returns whatever list the builder's delegate produces. An empty server result and a null
        /// are passed back here without any check.
        /// </summary>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<CategoryGetDto>> GetCategories(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<CategoryGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetCategories",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// The explicit implementations below duplicate the six public methods one for one. They
        /// are what runs for callers holding an IEntitiesRestService reference.
        /// </summary>
        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<ParameterGetDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IEntitiesRestService.GetAllParameters(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<ParameterGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAllParameters",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<AssetGetDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IEntitiesRestService.GetAllAssets(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<AssetGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAllAssets",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<StaffGetDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IEntitiesRestService.GetAllStaff(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<StaffGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAllStaff",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<LayoutGetDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IEntitiesRestService.GetLayout(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<LayoutGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetLayout",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<FieldConfigurationGetDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IEntitiesRestService.GetFieldConfiguration(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<FieldConfigurationGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetFieldConfiguration",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<CategoryGetDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IEntitiesRestService.GetCategories(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<CategoryGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetCategories",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }
}
        /// <summary>
        /// Implements ITokenRestService, whose Login sends its model as a form-encoded body
        /// according to the interface attribute. Unlike the other six interfaces, it has no
        /// interface-level header.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Syletix.Claims.CoreRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class SyletixClaimsCoreInfrastructureServicesRestInterfacesITokenRestService : global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.ITokenRestService{
        readonly IRequestBuilder requestBuilder;
        public SyletixClaimsCoreInfrastructureServicesRestInterfacesITokenRestService (global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }


        /// <summary>
        /// The same client serves every Login call. Because Login takes no header parameter, any
        /// extra header on the token request can come only from the client's own defaults.
        /// </summary>
        public global::System.Net.Http.HttpClient Client { get; }


        /// <summary>
        /// The single auth argument travels in the array as an object. Its serialization into form
        /// fields happens inside the builder, and the task result is whatever TokenDto the builder
        /// reads from the response.
        /// </summary>
        public global::System.Threading.Tasks.Task<TokenDto> Login(SyletixAuthorizationModelDto auth) {
            var arguments = new object[] { auth };
            return
                ((global::System.Threading.Tasks.Task<TokenDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Login",
                    new global::System.Type[] { typeof(SyletixAuthorizationModelDto) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<TokenDto>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.ITokenRestService.Login(SyletixAuthorizationModelDto auth) {
            var arguments = new object[] { auth };
            return
                ((global::System.Threading.Tasks.Task<TokenDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Login",
                    new global::System.Type[] { typeof(SyletixAuthorizationModelDto) }
                    )(Client, arguments)
                );
        }
}
        /// <summary>
        /// Implements IUserRestService with five methods. The name "Login" is looked up in whatever
        /// builder this instance was given, so that builder must match IUserRestService, where
        /// Login takes (string, int), rather than ITokenRestService.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Syletix.Claims.CoreRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class SyletixClaimsCoreInfrastructureServicesRestInterfacesIUserRestService : global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IUserRestService{
        readonly IRequestBuilder requestBuilder;
        public SyletixClaimsCoreInfrastructureServicesRestInterfacesIUserRestService (global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }


        public global::System.Net.Http.HttpClient Client { get; }


        /// <summary>
        /// Example: Login("t", 7) yields arguments {"t", 7} and types {string, int}. Login, Get and
        /// Logout share this exact parameter list, so the method name string is the only thing
        /// telling the builder which of the three to build.
        /// </summary>
        public global::System.Threading.Tasks.Task<UserGetDto> Login(string token, int id) {
            var arguments = new object[] { token, id };
            return
                ((global::System.Threading.Tasks.Task<UserGetDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Login",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }

        public global::System.Threading.Tasks.Task<UserGetDto> Get(string token, int id) {
            var arguments = new object[] { token, id };
            return
                ((global::System.Threading.Tasks.Task<UserGetDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Get",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// The builder's delegate must produce a Task&lt;bool&gt;. How the response becomes that
        /// bool is decided inside Refit, not here.
        /// </summary>
        public global::System.Threading.Tasks.Task<bool> Logout(string token, int id) {
            var arguments = new object[] { token, id };
            return
                ((global::System.Threading.Tasks.Task<bool>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Logout",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// Register takes no token argument, so the array holds only the NewUserPostDto. Any
        /// authentication header comes from the interface-level attribute alone.
        /// </summary>
        public global::System.Threading.Tasks.Task<MessageResultDto> Register(NewUserPostDto user) {
            var arguments = new object[] { user };
            return
                ((global::System.Threading.Tasks.Task<MessageResultDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Register",
                    new global::System.Type[] { typeof(NewUserPostDto) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// With no parameters, both arrays are empty. The builder then matches
        /// GetLoginConfiguration by its name and the empty type list.
        /// </summary>
        public global::System.Threading.Tasks.Task<LoginConfigurationGetDto> GetLoginConfiguration() {
            var arguments = new object[] { };
            return
                ((global::System.Threading.Tasks.Task<LoginConfigurationGetDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetLoginConfiguration",
                    new global::System.Type[] { }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// Explicit twins of the five public methods follow. They are the ones used through an
        /// IUserRestService reference.
        /// </summary>
        global::System.Threading.Tasks.Task<UserGetDto>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IUserRestService.Login(string token, int id) {
            var arguments = new object[] { token, id };
            return
                ((global::System.Threading.Tasks.Task<UserGetDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Login",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<UserGetDto>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IUserRestService.Get(string token, int id) {
            var arguments = new object[] { token, id };
            return
                ((global::System.Threading.Tasks.Task<UserGetDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Get",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<bool>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IUserRestService.Logout(string token, int id) {
            var arguments = new object[] { token, id };
            return
                ((global::System.Threading.Tasks.Task<bool>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Logout",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<MessageResultDto>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IUserRestService.Register(NewUserPostDto user) {
            var arguments = new object[] { user };
            return
                ((global::System.Threading.Tasks.Task<MessageResultDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Register",
                    new global::System.Type[] { typeof(NewUserPostDto) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<LoginConfigurationGetDto>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IUserRestService.GetLoginConfiguration() {
            var arguments = new object[] { };
            return
                ((global::System.Threading.Tasks.Task<LoginConfigurationGetDto>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetLoginConfiguration",
                    new global::System.Type[] { }
                    )(Client, arguments)
                );
        }
}
        /// <summary>
        /// Implements IVoucherRestService, a single download call with the same shape as the
        /// attachment download: a header value and an int id.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Syletix.Claims.CoreRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class SyletixClaimsCoreInfrastructureServicesRestInterfacesIVoucherRestService : global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IVoucherRestService{
        readonly IRequestBuilder requestBuilder;
        public SyletixClaimsCoreInfrastructureServicesRestInterfacesIVoucherRestService (global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }


        public global::System.Net.Http.HttpClient Client { get; }


        /// <summary>
        /// Example: DownloadVoucherReport(auth, 3) passes {auth, 3}, and the builder binds the
        /// boxed 3 to the parameter aliased voucherId. The HttpResponseMessage is handed back
        /// without this code reading or disposing it.
        /// </summary>
        public global::System.Threading.Tasks.Task<HttpResponseMessage> DownloadVoucherReport(string authorization, int voucherId) {
            var arguments = new object[] { authorization, voucherId };
            return
                ((global::System.Threading.Tasks.Task<HttpResponseMessage>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "DownloadVoucherReport",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<HttpResponseMessage>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IVoucherRestService.DownloadVoucherReport(string authorization, int voucherId) {
            var arguments = new object[] { authorization, voucherId };
            return
                ((global::System.Threading.Tasks.Task<HttpResponseMessage>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "DownloadVoucherReport",
                    new global::System.Type[] { typeof(string), typeof(int) }
                    )(Client, arguments)
                );
        }
}
        /// <summary>
        /// Implements IWorkRequestRestService: two token-only reads and one batch save, all through
        /// the same client and builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Syletix.Claims.CoreRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class SyletixClaimsCoreInfrastructureServicesRestInterfacesIWorkRequestRestService : global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IWorkRequestRestService{
        readonly IRequestBuilder requestBuilder;
        public SyletixClaimsCoreInfrastructureServicesRestInterfacesIWorkRequestRestService (global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
        {
            Client = client;
            this.requestBuilder = requestBuilder;
        }


        public global::System.Net.Http.HttpClient Client { get; }


        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<WorkRequestGetDto>> GetAll(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<WorkRequestGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAll",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// Same token-only pattern as GetAll. Only the method name string and the element type in
        /// the cast tell the two reads apart.
        /// </summary>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<WorkRequestAccordanceConfigurationGetDto>> GetAccordanceConfiguration(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<WorkRequestAccordanceConfigurationGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAccordanceConfiguration",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// The type list names IEnumerable&lt;WorkRequestPostDto&gt;, the declared parameter type,
        /// not the runtime type of the collection passed in. A List or array argument therefore
        /// still resolves, and this code does not enumerate the collection.
        /// </summary>
        public global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<MessageResultDto>> Save(string token, IEnumerable<WorkRequestPostDto> workRequests) {
            var arguments = new object[] { token, workRequests };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<MessageResultDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Save",
                    new global::System.Type[] { typeof(string), typeof(IEnumerable<WorkRequestPostDto>) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<WorkRequestGetDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IWorkRequestRestService.GetAll(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<WorkRequestGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAll",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<WorkRequestAccordanceConfigurationGetDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IWorkRequestRestService.GetAccordanceConfiguration(string token) {
            var arguments = new object[] { token };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<WorkRequestAccordanceConfigurationGetDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "GetAccordanceConfiguration",
                    new global::System.Type[] { typeof(string) }
                    )(Client, arguments)
                );
        }

        /// <summary>
        /// Interface-dispatched copy of Save. Both copies must keep the same name and type list as
        /// the declaration in IWorkRequestRestService.
        /// </summary>
        global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<MessageResultDto>>global::Syletix.Claims.Core.Infrastructure.Services.RestInterfaces.IWorkRequestRestService.Save(string token, IEnumerable<WorkRequestPostDto> workRequests) {
            var arguments = new object[] { token, workRequests };
            return
                ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IList<MessageResultDto>>)
                requestBuilder.BuildRestResultFuncForMethod(
                    "Save",
                    new global::System.Type[] { typeof(string), typeof(IEnumerable<WorkRequestPostDto>) }
                    )(Client, arguments)
                );
        }
}
    }
}
namespace Syletix.Claims.CoreRefitInternalGenerated
{
    /// <summary>
    /// Marker attribute placed on each forwarding class above. Its AttributeUsage allows it on
    /// classes, constructors, delegates, enums, events, fields, interfaces, methods, properties and
    /// structs, and it takes no constructor arguments.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.AttributeUsage(
        global::System.AttributeTargets.Class |
        global::System.AttributeTargets.Constructor |
        global::System.AttributeTargets.Delegate |
        global::System.AttributeTargets.Enum |
        global::System.AttributeTargets.Event |
        global::System.AttributeTargets.Field |
        global::System.AttributeTargets.Interface |
        global::System.AttributeTargets.Method |
        global::System.AttributeTargets.Property |
        global::System.AttributeTargets.Struct
    )]
    sealed class PreserveAttribute : global::System.Attribute
    {
        /// <summary>
        /// Public flag fields that can be set in attribute syntax, for example Preserve(AllMembers
        /// = true). Every use in this document leaves both at false.
        /// </summary>
        public bool AllMembers;
        public bool Conditional;
    }
}
