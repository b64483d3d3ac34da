// Stand-in for the auth server and ABP's permission checker. A request with
// "Authorization: Bearer <user name>" signs in the user configured under StandInUsers:<name>
// (Id, Permissions); every other request stays anonymous. A policy name that ASP.NET Core does not
// know is read as a permission that the signed-in user must be granted ("*" grants all).
using System.Linq;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Volo.Abp.Users
{
    public class StandInBearerHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        public const string SchemeName = "Bearer";
        public const string PermissionClaimType = "permission";

        private readonly IConfiguration _configuration;

        public StandInBearerHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder, IConfiguration configuration)
            : base(options, logger, encoder)
        {
            _configuration = configuration;
        }

        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            var header = Request.Headers.Authorization.ToString();
            if (!header.StartsWith(SchemeName + " "))
            {
                return Task.FromResult(AuthenticateResult.NoResult());
            }

            var userName = header.Substring(SchemeName.Length + 1).Trim();
            var user = _configuration.GetSection("StandInUsers:" + userName);
            if (!user.Exists())
            {
                return Task.FromResult(AuthenticateResult.Fail("Unknown user"));
            }

            var claims = user.GetSection("Permissions").Get<string[]>()?.Select(p => new Claim(PermissionClaimType, p)).ToList() ?? new();
            claims.Add(new Claim(ClaimTypes.NameIdentifier, user["Id"] ?? userName));
            claims.Add(new Claim(ClaimTypes.Name, userName));
            var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, SchemeName));
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(principal, SchemeName)));
        }
    }

    public class PermissionPolicyProvider : DefaultAuthorizationPolicyProvider
    {
        public PermissionPolicyProvider(IOptions<AuthorizationOptions> options)
            : base(options)
        {
        }

        public override async Task<AuthorizationPolicy> GetPolicyAsync(string policyName) =>
            await base.GetPolicyAsync(policyName) ?? new AuthorizationPolicyBuilder()
                .RequireAuthenticatedUser()
                .RequireAssertion(context => context.User.HasClaim(StandInBearerHandler.PermissionClaimType, policyName) ||
                                             context.User.HasClaim(StandInBearerHandler.PermissionClaimType, "*"))
                .Build();
    }
}
