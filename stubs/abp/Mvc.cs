// Stand-in for ABP's MVC integration (Volo.Abp.AspNetCore.Mvc), which the registry does not serve:
// the controller base class, and a module that adds MVC with body binding for remote services,
// binding of uploaded files to IRemoteStreamContent, writing IRemoteStreamContent as a file and
// answering a UserFriendlyException with 403 and its message.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Net.Http.Headers;
using Volo.Abp.Content;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Mvc
{
    public abstract class AbpControllerBase : ControllerBase
    {
        protected Type LocalizationResource { get; set; }
    }

    public class AbpAspNetCoreMvcModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddControllers(options =>
            {
                options.Conventions.Add(new RemoteServiceBodyConvention());
                options.ModelBinderProviders.Insert(0, new RemoteStreamContentModelBinderProvider());
                options.OutputFormatters.Insert(0, new RemoteStreamContentOutputFormatter());
                options.Filters.Add(new UserFriendlyExceptionFilter());
            });
        }
    }

    public class UserFriendlyExceptionFilter : IExceptionFilter
    {
        public void OnException(ExceptionContext context)
        {
            if (context.Exception is UserFriendlyException exception)
            {
                // Only the message is written in this stub; ABP's filter also fills code, details
                // and data, and turns other exceptions into error responses too, which this stub
                // leaves unhandled.
                context.Result = new ObjectResult(new { error = new { message = exception.Message } }) { StatusCode = 403 };
                context.ExceptionHandled = true;
            }
        }
    }

    public class RemoteServiceBodyConvention : IApplicationModelConvention
    {
        private static readonly string[] BodyVerbs = { "POST", "PUT", "PATCH" };

        public void Apply(ApplicationModel application)
        {
            foreach (var controller in application.Controllers.Where(IsRemoteService))
            {
                foreach (var action in controller.Actions.Where(HasBodyVerb))
                {
                    foreach (var parameter in action.Parameters.Where(p => p.BindingInfo == null && !IsSimpleOrStream(p.ParameterType)))
                    {
                        parameter.BindingInfo = BindingInfo.GetBindingInfo(new object[] { new FromBodyAttribute() });
                    }
                }
            }
        }

        private static bool IsRemoteService(ControllerModel controller) =>
            typeof(IRemoteService).IsAssignableFrom(controller.ControllerType) ||
            controller.ControllerType.IsDefined(typeof(RemoteServiceAttribute), true);

        private static bool HasBodyVerb(ActionModel action) =>
            action.Attributes.OfType<HttpMethodAttribute>().SelectMany(a => a.HttpMethods).Any(BodyVerbs.Contains);

        private static bool IsSimpleOrStream(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
                   type == typeof(Guid) || type == typeof(DateTime) || type == typeof(DateTimeOffset) ||
                   type == typeof(System.Threading.CancellationToken) ||
                   typeof(IRemoteStreamContent).IsAssignableFrom(type) ||
                   type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Any(p => typeof(IRemoteStreamContent).IsAssignableFrom(p.PropertyType));
        }
    }

    public class RemoteStreamContentModelBinderProvider : IModelBinderProvider
    {
        /// <summary>
        /// Only a parameter typed exactly IRemoteStreamContent is bound in this stub; ABP's
        /// provider also binds RemoteStreamContent and collections of stream content.
        /// </summary>
        public IModelBinder GetBinder(ModelBinderProviderContext context) =>
            context.Metadata.ModelType == typeof(IRemoteStreamContent) ? new RemoteStreamContentModelBinder() : null;
    }

    public class RemoteStreamContentModelBinder : IModelBinder
    {
        public async Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var request = bindingContext.HttpContext.Request;
            var file = request.HasFormContentType
                ? (await request.ReadFormAsync()).Files.FirstOrDefault(f => string.Equals(f.Name, bindingContext.FieldName, StringComparison.OrdinalIgnoreCase))
                : null;
            bindingContext.Result = ModelBindingResult.Success(file == null
                ? null
                : new RemoteStreamContent(file.OpenReadStream(), file.FileName, file.ContentType, file.Length));
        }
    }

    public class RemoteStreamContentOutputFormatter : IOutputFormatter
    {
        public bool CanWriteResult(OutputFormatterCanWriteContext context) => context.Object is IRemoteStreamContent;

        public async Task WriteAsync(OutputFormatterWriteContext context)
        {
            var content = (IRemoteStreamContent)context.Object;
            var response = context.HttpContext.Response;
            response.ContentType = content.ContentType ?? "application/octet-stream";
            if (!string.IsNullOrEmpty(content.FileName))
            {
                response.Headers[HeaderNames.ContentDisposition] = new ContentDispositionHeaderValue("attachment") { FileNameStar = content.FileName }.ToString();
            }

            await using var stream = content.GetStream();
            await stream.CopyToAsync(response.Body);
        }
    }
}
